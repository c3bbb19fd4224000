/*
 * Quality settings; DataManager starts at High.
 */
namespace DRARITECGLOBAL_COMMON
{
	public enum GameQuality
	{
		Low,
		High,
	}
}
