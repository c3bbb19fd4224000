namespace DRARITECGLOBAL_COMMON
{
	public struct UserLevelInfo
	{
		public int Level;
		// Experience needed to pass this level.
		public int Exp;
	}
}
