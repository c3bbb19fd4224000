/*
 * Stats of one character at one level, filled by DrariTecStatTable.
 */
namespace DRARITECGLOBAL_COMMON
{
	public class PCStat
	{
		public int damage1;
		public int health;
		public int mana;
	}
}
