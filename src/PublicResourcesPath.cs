/*
 * Resources folder prefixes for shared groups and managers.
 */
namespace DRARITECGLOBAL_COMMON
{
	public static class PublicResourcesPath
	{
		public const string PUBLICGroupPath = "Public/Group/";
		public const string PUBLICManagerPath = "Public/Manager/";
	}
}
