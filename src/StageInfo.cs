namespace DRARITECGLOBAL_COMMON
{
	public struct StageInfo
	{
		public int OpenLevel;
		// Mandu spent to play the stage.
		public int Mandu;
	}
}
