/*
 * Characters are saved as their int values, so reordering the members changes what existing saves
 * mean.
 */
namespace DRARITECGLOBAL_COMMON
{
	public enum PlayerCharacterType
	{
		None,
		joun,
		kuwan,
		jangbi,
		Dong,
	}
}
