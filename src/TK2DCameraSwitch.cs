/*
 * Off and on values that TK2DHelper stores as its camera switch after a delay.
 */
namespace DRARITECGLOBAL_COMMON
{
	public enum TK2DCameraSwitch
	{
		OFF,
		ON,
	}
}
