/*
 * Names under which DataManager stores each saved value in PlayerPrefs.
 */
namespace DRARITECGLOBAL_COMMON
{
	/// <summary>
	/// Save keys. Level and the Equip keys are formats filled with a character or item name.
	/// </summary>
	public static class DataKey
	{
		/// <summary>
		/// DataManager compares Platform.userID with this value and uses keys without a prefix when
		/// they match; otherwise it puts the id and "_" in front.
		/// </summary>
		public const string initUserID = "initUserID";
		public const string currentUserID = "currentUserID";
		public const string SDKifLogin = "SDKifLogin";

		public const string AllGameInfoOnlyOnceInit = "AllGameInfoOnlyOnceInit";
		public const string NewAllGameInfoOnlyOnceInit = "NewAllGameInfoOnlyOnceInit";
		public const string IfFirstEnter = "IfFirstEnter";
		public const string lobbyInitTime = "lobbyInitTime";

		/// <summary>
		/// The stored names differ from the constant names: Money is kept as "Save_Coin".
		/// </summary>
		public const string Money = "Save_Coin";
		public const string Mandu = "Save_Mandu";
		public const string Jewel = "Save_Jewel";
		public const string UserExp = "Save_UserExp";
		public const string SelectChar = "Save_SelectChar";
		public const string SelectSkill = "Save_SelectSkill";

		/// <summary>
		/// For example, formatting Level with "joun" gives "joun_Level", and EquipWeaponID with
		/// "joun" gives "Equip_Weaponjoun_ID", with no separator.
		/// </summary>
		public const string Level = "{0}_Level";
		public const string EquipWeaponID = "Equip_Weapon{0}_ID";
		public const string EquipArmorID = "Equip_Armor{0}_ID";
		public const string EquipTreasureID = "Equip_Treasure{0}_ID";

		public const string ArmorTicketN = "ArmorTicketN";
		public const string ArmorTicketS = "ArmorTicketS";
		public const string CardTicketN = "CardTicketN";
		public const string CardTicketS = "CardTicketS";

		public const string BeforePlayGame = "BeforePlayGame";
		public const string ClearStage = "ClearStage";
		public const string StageEndResult = "StageEndResult";

		public const string TutorialStepType = "TutorialStepType";
		public const string DTankTutorialSteps = "DTankTutorialSteps";

		/// <summary>
		/// These two are read as floats and become the music and effect volumes in AudioManager.
		/// </summary>
		public const string BGM = "Option_BGM";
		public const string SFXVOICE = "Option_SFXVOICE";
	}
}
