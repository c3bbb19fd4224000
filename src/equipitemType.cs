/*
 * Equipment categories: weapons, armor and treasure, numbered 0 to 2.
 */
namespace DRARITECGLOBAL_COMMON
{
	public enum equipitemType
	{
		Weapon,
		Armor,
		Treasure,
	}
}
