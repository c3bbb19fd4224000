// Stand-in for the JsonFx.Json library: no such package is served, and the game only names the
// namespace in a using directive.
namespace JsonFx.Json
{
}
