/*
 * Saved-data keys for tutorial progress; UIStateManager skips character select when
 * CharacterSelectComplete reads 1.
 */
namespace DRARITECGLOBAL_COMMON
{
	public static class TutorialKey
	{
		public const string CharacterSelectComplete = "Tutorial_CharacterSelectComplete";
		public const string StartLobbyTutorialClear = "Tutorial_StartLobbyTutorialClear";
		public const string TutorialAllClear = "Tutorial_TutorialAllClear";
	}
}
