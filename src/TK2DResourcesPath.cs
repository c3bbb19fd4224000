namespace DRARITECGLOBAL_COMMON
{
	public static class TK2DResourcesPath
	{
		public const string TK2DPath = "TK2D/";
		public const string CharacterPCPath = "TK2D/Character/";
		// Character sprite name, then weapon name.
		public const string WeaponPath = "TK2D/Weapon/{0}{1}";
	}
}
