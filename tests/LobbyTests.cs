/*
 * Drives the character select and lobby screens with taps on scene paths, and checks labels,
 * sprites, saved data and the host's log. StartReturningPlayer saves a finished guide and Joun's
 * level before World.Launch, which lands at character select. StartInLobby taps OK there and
 * asserts the lobby state. StartInLobby and CloseOffer are internal so other test classes can
 * reuse them. The lobby opens with an offer popup, which several tests close first.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using DRARITECGLOBAL_COMMON;

public class LobbyTests
{
	const string Screen = "UIRoot/UICamera/";
	const string Select = Screen + "UICharacterSelectPanel/";
	const string Info = Screen + "UILobbyPanel/mLobbyInfo/";
	const string Rank = Screen + "UILobbyPanel/mLobbyRank/";
	const string Buttons = Screen + "UILobbyPanel/PlayerInfo/CharacterInfo/Button/";
	const string Lists = Screen + "UILobbyPanel/ListView/ListBG/";

	static DataManager Data
	{
		get { return Singleton<DataManager>.instance; }
	}

	static UIStateManager.UI_STATE State
	{
		get { return Immortal<UIStateManager>.instance.FSM.Current_State; }
	}

	static string Text(string path)
	{
		return World.Find(path).GetComponent<UILabel>().text;
	}

	/// <summary>
	/// Matches by prefix, so arguments left off the end of payArguments are not checked. For
	/// example, "购买角色|购买角色|1500|1|" is the purchase name twice, then 1500, then 1.
	/// </summary>
	static bool Sms(string payArguments)
	{
		return HostActivity.Current.Log.Any(line => line.StartsWith("smsPay|" + payArguments));
	}

	/// <summary>
	/// A player past the guide, at character select.
	/// </summary>
	static void StartReturningPlayer(int jounLevel = 1)
	{
		World.Reset();
		// The End step type and NewAllGameInfoOnlyOnceInit are saved before launch. Joun's level
		// key, formatted with "joun", sets the starting character level.
		Data.SaveData(DataKey.TutorialStepType, (int)Tutorial_Equipment.TutorialStepTypes.End);
		Data.SaveData(DataKey.NewAllGameInfoOnlyOnceInit, 1);
		Data.SaveData(string.Format(DataKey.Level, "joun"), jounLevel);
		World.Launch();
	}

	internal static void StartInLobby(int jounLevel = 1)
	{
		StartReturningPlayer(jounLevel);
		World.Tap(Select + "m_OkBtn");
		World.Run(1);
		Assert.Equal(UIStateManager.UI_STATE.STATE_LOBBY, State);
	}

	internal static void CloseOffer()
	{
		World.Tap(Screen + "UIPopUpPanel_BuyCharacter/close_button");
	}

	[Fact]
	public void CharacterSelectSwitchesAndAnUnpaidCharacterStays()
	{
		StartReturningPlayer();
		// Jangbi and Kuwan each show a price, and Kuwan's button label reads as a buy.
		World.Tap(Select + "jangbi");
		Assert.Contains("售价 8元", Text(Select + "m_Infolabel"));
		World.Tap(Select + "kuwan");
		Assert.Contains("售价 15元", Text(Select + "m_Infolabel"));
		Assert.Equal("购买", Text(Select + "okBtnLabel"));

		// Confirming Kuwan only logs an smsPay. kuwan_Level stays 0, so the screen stays at
		// character select.
		World.Tap(Select + "m_OkBtn");
		World.Tap(Screen + "UIPopUpPanel/TweenScaleRoot/Button/Ok");
		World.Run(1);
		Assert.True(Sms("购买角色|购买角色|1500|1|"));
		Assert.Equal(0, Data.GetIntData("kuwan_Level"));
		Assert.Equal(UIStateManager.UI_STATE.STATE_CHARACTERSELECT, State);

		// Joun's label reads as a start, and OK moves to the lobby.
		World.Tap(Select + "joun");
		Assert.Equal("开始游戏", Text(Select + "okBtnLabel"));
		World.Tap(Select + "m_OkBtn");
		World.Run(1);
		Assert.Equal(UIStateManager.UI_STATE.STATE_LOBBY, State);
	}

	[Fact]
	public void LobbyEntryShowsTheAccountTheEquipmentAndOneOffer()
	{
		StartInLobby();
		// On entry: user level 1, counts 30 and 50, a mandu timer in the form 0d:dd, Joun at Lv. 1
		// with a colour tag, and armor icon 5000006.
		Assert.Equal("1", Text(Info + "m_UserLv"));
		Assert.Equal("30", Text(Info + "countInfoLabel0"));
		Assert.Equal("50", Text(Info + "countInfoLabel2"));
		Assert.Matches(@"^0\d:\d\d$", Text(Info + "manduTImeLabel"));
		Assert.Equal("[fcdb49]Lv. 1", Text(Info + "charInfoLabel0"));
		Assert.Equal("icon_5000006", World.Find(Buttons + "Armor").GetComponent<UISprite>().spriteName);

		// Exactly one of the three offers shows, the character offer. IfFirstEnter is cleared and
		// ShowAdvertise|3 is logged.
		Assert.NotNull(World.Find(Screen + "UIPopUpPanel_BuyCharacter"));
		Assert.Null(World.Find(Screen + "UIPopUpPanel_Buy3Equips"));
		Assert.Null(World.Find(Screen + "UIPopUpPanel_BuyEquips"));
		Assert.Equal(0, Data.GetIntData(DataKey.IfFirstEnter));
		Assert.Contains("ShowAdvertise|3", HostActivity.Current.Log);
	}

	[Fact]
	public void LobbyActionsShopLevelUpCharacterShopAndStart()
	{
		StartInLobby();
		CloseOffer();

		// Skill slot 1 is locked below level 10, and tapping it shows the unlock notice.
		World.Tap(Info + "skillLockButtons1");
		Assert.Equal("角色等级达到10级后开放", Text(Screen + "UIMinipopupPanel/m_Label"));

		// The exchange is confirmed with a run, after which Mandu reads 30.
		World.Tap(Info + "Mandu");
		Assert.Equal("消耗50积分兑换50个包子", Text(Screen + "UIPopUpPanel_Exchange/Explanation_Label"));
		World.Tap(Screen + "UIPopUpPanel_Exchange/Exchange_Button");
		World.Run(1);
		Assert.Equal(30, Singleton<PlayerAccountManager>.instance.Mandu);

		// Level-up costs 2,000. Without that money, OK only logs an smsPay and the level stays 1.
		World.Tap(Info + "charLevelUpButton");
		Assert.Equal("2,000", Text(Screen + "UICharacterLevelUpPanel/m_CostLabel"));
		World.Tap(Screen + "UICharacterLevelUpPanel/Window/Button/OK");
		World.Run(1);
		Assert.True(Sms("购买角色等级|购买角色等级||1|1"));
		Assert.Equal(1, Singleton<PlayerAccountManager>.instance.CharacterLevel);
		// With 2000 saved, OK raises the level to 2 at once, without a run.
		Data.SaveData(DataKey.Money, 2000);
		World.Tap(Info + "charLevelUpButton");
		World.Tap(Screen + "UICharacterLevelUpPanel/Window/Button/OK");
		Assert.Equal(2, Singleton<PlayerAccountManager>.instance.CharacterLevel);
		Assert.Equal("[fcdb49]Lv. 2", Text(Info + "charInfoLabel0"));

		// Paid answers are switched on before Jangbi is tapped, so the purchase completes. Jangbi
		// is selected with jangbi_Level 2, the same as the level just reached, and its button
		// becomes disabled.
		World.Tap(Info + "charBuyOpenButton");
		HostActivity.Current.PayAnswersPaid = true;
		World.Tap(Screen + "UIBuyCharacterPanel/m_JangbiButton");
		World.Run(1);
		Assert.Equal(PlayerCharacterType.jangbi, Singleton<PlayerAccountManager>.instance.selectChar);
		Assert.Equal(2, Data.GetIntData("jangbi_Level"));
		Assert.Equal("Jangbi_Run", World.Find(Info + "m_AnimatorCharacter").GetComponent<UISpriteAnimation>().namePrefix);
		Assert.False(World.Find(Screen + "UIBuyCharacterPanel/m_JangbiButton").GetComponent<UIButton>().isEnabled);

		World.Tap(Screen + "UILobbyPanel/PlayerInfo/OhterInfo/Button/Start");
		World.Run(1);
		Assert.Equal(UIStateManager.UI_STATE.STATE_STAGESELECT, State);
	}

	[Fact]
	public void LobbyListsBuyEquipStrengthenRankOptionAndTip()
	{
		StartInLobby();
		CloseOffer();
		World.Tap(Buttons + "Armor");
		// The armor list has 4 active bars. Buying the first one saves Leather at level 1 and
		// leaves Jewel at 44.
		Assert.Equal(4, World.Find(Lists + "EquipList/Table").transform.Cast<Transform>().Count(bar => bar.gameObject.activeSelf));

		World.Tap(Lists + "EquipList/Table/LobbyEquipBar/NoBuy/Buy");
		World.Tap(Screen + "UIPopUpPanel/TweenScaleRoot/Button/Ok");
		Assert.Equal(1, Data.GetIntData("Leather_Level"));
		Assert.Equal(44, Singleton<PlayerAccountManager>.instance.Jewel);

		World.Tap(Lists + "EquipList/Table/LobbyEquipBar/Button/EquipButton");
		Assert.Equal("icon_5000002", World.Find(Buttons + "Armor").GetComponent<UISprite>().spriteName);
		Assert.Equal("Leather", Singleton<EquipItemManager>.instance[1].name);

		// Strengthening is applied to Cloth. Without money it logs an smsPay and Cloth stays at
		// level 1.
		World.Tap(Lists + "EquipList/Table/LobbyEquipBar/Button/Bar");
		World.Tap(Screen + "UIEquipInfoPanel/TweenScaleRoot/Button/strengthen");
		World.Tap(Screen + "UICharacterLevelUpPanel/Window/Button/OK");
		World.Run(1);
		Assert.True(Sms("强化装备|强化装备||1|1"));
		Assert.Equal(1, Data.GetIntData("Cloth_Level"));
		// With 1000 money, the next try raises Cloth to 2 and the info panel shows lvimg_2.
		Data.SaveData(DataKey.Money, 1000);
		World.Tap(Screen + "UIEquipInfoPanel/TweenScaleRoot/Button/strengthen");
		World.Tap(Screen + "UICharacterLevelUpPanel/Window/Button/OK");
		Assert.Equal(2, Data.GetIntData("Cloth_Level"));
		Assert.Equal("lvimg_2", World.Find(Screen + "UIEquipInfoPanel/m_LevelSprite").GetComponent<UISprite>().spriteName);
		World.Tap(Screen + "UIEquipInfoPanel/TweenScaleRoot/Button/BaseExit");
		World.Run(0.1f);
		Assert.Null(World.Find(Screen + "UIEquipInfoPanel"));

		// The tip text scrolls left: its x after 1 s is smaller than before.
		float tip = World.Find(Rank + "m_ScrollText").transform.localPosition.x;
		World.Run(1);
		Assert.True(World.Find(Rank + "m_ScrollText").transform.localPosition.x < tip);

		// The rank list shows 10 active bars, and the first is ranked 1 with a score of 1,000,000.
		World.Tap(Rank + "mainButton");
		Transform rankTable = World.Find(Lists + "RankList/Table").transform;
		Assert.Equal(10, rankTable.Cast<Transform>().Count(bar => bar.gameObject.activeSelf));
		UILobbyRankBar first = rankTable.GetChild(0).GetComponent<UILobbyRankBar>();
		Assert.Equal("1", first.m_RankLabel.text);
		Assert.Equal("1,000,000", first.m_ScoreLabel.text);
	}

	[Fact]
	public void OptionsSaveAndApplyVolumesAndReachTheHost()
	{
		StartInLobby();
		World.Tap(Rank + "Setting");
		UIOptionPanel option = World.Find(Screen + "UIOptionPanel").GetComponent<UIOptionPanel>();
		// Setting the scroll bar's value saves BGM and sets the BGM source's volume at once,
		// without a run.
		option.bgSoundScrollBar.value = 0.25f;
		Assert.Equal(0.25f, Data.GetFloatData(DataKey.BGM));
		Assert.Equal(0.25f, Immortal<AudioManager>.instance.bgmSoundObj.volume);

		// About and help show their own text and hide the other one. More and quit reach the host
		// as MoreGame and ExitGame log lines.
		World.Tap(Screen + "UIOptionPanel/aboutBtn");
		Assert.True(option.more_text.activeSelf);
		World.Tap(Screen + "UIOptionPanel/helpBtn");
		Assert.True(option.help_text.activeSelf && !option.more_text.activeSelf);
		World.Tap(Screen + "UIOptionPanel/morBtn");
		World.Tap(Screen + "UIOptionPanel/quitBtn");
		Assert.Contains("MoreGame", HostActivity.Current.Log);
		Assert.Contains("ExitGame", HostActivity.Current.Log);

		World.Tap(Screen + "UIOptionPanel/popupCloseBtn");
		World.Run(0.1f);
		Assert.Null(World.Find(Screen + "UIOptionPanel"));
	}

	[Fact]
	public void FirstEntryOfferFollowsOwnershipAndTheNextQuality()
	{
		// With both other characters owned, the offer shown is Buy3Equips instead of the character
		// offer.
		StartReturningPlayer();
		Data.SaveData("kuwan_Level", 2);
		Data.SaveData("jangbi_Level", 2);
		World.Tap(Select + "m_OkBtn");
		World.Run(1);
		Assert.NotNull(World.Find(Screen + "UIPopUpPanel_Buy3Equips"));
		Assert.Null(World.Find(Screen + "UIPopUpPanel_BuyEquips"));

		// StartReturningPlayer runs again to reset. With the six items also owned, the
		// single-equip offer appears, titled 银龙枪.
		StartReturningPlayer();
		Data.SaveData("kuwan_Level", 2);
		Data.SaveData("jangbi_Level", 2);
		foreach (string owned in new[] { "Leather", "Chain", "Plate", "Mirror", "Seal", "Tally" })
		{
			Data.SaveData(owned + "_Level", 1);
		}
		World.Tap(Select + "m_OkBtn");
		World.Run(1);
		Assert.Null(World.Find(Screen + "UIPopUpPanel_Buy3Equips"));
		Assert.Equal("银龙枪", Text(Screen + "UIPopUpPanel_BuyEquips/Title_Label"));
	}

	[Fact]
	public void SkillsUnlockByCharacterLevelAndLevelThirtyStopsLevelUp()
	{
		// At level 10, skill lock 1 is hidden.
		StartInLobby(10);
		Assert.False(World.Find(Info).GetComponent<UILobbyInfo>().skillLockButtons[1].activeSelf);

		// At level 30, the level-up button shows a maximum-level notice instead of the level-up
		// panel.
		StartInLobby(30);
		CloseOffer();
		World.Tap(Info + "charLevelUpButton");
		Assert.Equal("角色已达到最高等级", Text(Screen + "UIMinipopupPanel/m_Label"));
		Assert.Null(World.Find(Screen + "UICharacterLevelUpPanel"));
	}
}
