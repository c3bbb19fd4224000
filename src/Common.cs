namespace DRARITECGLOBAL_COMMON
{
	public static class Common
	{
		// Coins given by the left (cheaper) and right coin packs.
		public const int MONEY_LEFT = 5000;
		public const int MONEY_RIGHT = 10000;

		public const int MaxChapter = 10;
		// A saved stage is chapter * ChapterDivision + stage, so 103 is chapter 1, stage 3.
		public const int ChapterDivision = 100;
	}
}
