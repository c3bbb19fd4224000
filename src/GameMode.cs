/*
 * Game modes, held in DataManager.GETGameMode.
 */
namespace DRARITECGLOBAL_COMMON
{
	public enum GameMode
	{
		Normal,
		Infinity,
	}
}
