/*
 * Sets up a returning player with a saved last stage and clear progress, enters stage select from
 * the lobby, and checks what the panel shows and what its buttons, pay results and mandu cost do.
 * Saved stages read as chapter × 100 + stage: 102 is chapter 1 stage 2, and 1003 is chapter 10
 * stage 3. Each test then reads the shared DataManager, PlayerAccountManager and PluyginNotify
 * after its taps.
 */
using UnityEngine;
using Xunit;
using DRARITECGLOBAL_COMMON;

public class StageTests
{
	const string Screen = "UIRoot/UICamera/";
	const string Panel = Screen + "UIStageSelectPanel/";

	static DataManager Data
	{
		get { return Singleton<DataManager>.instance; }
	}

	static UI_PANEL Current
	{
		get { return Immortal<UIManager>.instance.curPanel; }
	}

	static string Label(string path)
	{
		return World.Find(path).GetComponent<UILabel>().text;
	}

	// A returning player taps Start in the lobby.
	static void ToStageSelect(int beforePlayGame, int clearStage)
	{
		World.Reset();
		// The saves are written after Reset and before Launch so that the start reads them. A
		// completed character select sends the launch to the lobby.
		Data.SaveData(TutorialKey.CharacterSelectComplete, 1);
		Data.SaveData(DataKey.BeforePlayGame, beforePlayGame);
		Data.SaveData(DataKey.ClearStage, clearStage);
		World.Launch();
		World.Tap(Screen + "UILobbyPanel/PlayerInfo/OhterInfo/Button/Start");
		World.Run(0.5f);
	}

	[Fact]
	public void StageSelectRestoresTheLastStageAndAPickedStageStartsTheGame()
	{
		ToStageSelect(102, 0);
		Assert.Equal(UI_PANEL.STAGESELECT_PANEL, Current);
		Assert.Equal("黄巾之乱 1-2", Label(Panel + "m_StageName"));
		// This stage costs 2 mandu. Chapter 1 has no left arrow, and the scroll view holds bars
		// from the tutorial one up to chapter 10.
		Assert.Equal("2", Label(Panel + "m_UseManduLabel"));
		Assert.Equal("StageBG_1", World.Find(Panel + "m_BGController/m_BGSprite").GetComponent<UISprite>().spriteName);
		Assert.Null(World.Find(Panel + "m_LeftButton"));
		Assert.NotNull(World.Find(Panel + "m_ScrollView/StageBarTutorial0/StageButton/0 - 1"));
		Assert.NotNull(World.Find(Panel + "m_ScrollView/StageBar10/StageButton/10 - 8"));

		World.Tap(Panel + "m_ScrollView/StageBar1/StageButton/1 - 7");
		Assert.Equal("黄巾之乱 1-7", Label(Panel + "m_StageName"));
		Assert.Equal("需要等级 3", Label(Panel + "m_NeedLv"));
		int mandu = Singleton<PlayerAccountManager>.instance.Mandu;
		// Starting 1-7 takes its 2 mandu and saves 107 as the last stage before loading.
		World.Tap(Panel + "Button/GameStart");
		Assert.Equal(mandu - 2, Singleton<PlayerAccountManager>.instance.Mandu);
		Assert.Equal(107, Data.GetIntData(DataKey.BeforePlayGame));
		World.Run(5);
		Assert.Equal(UI_PANEL.MAINGAME_PANEL, Current);
		Assert.NotNull(World.Find("PCGroup/Joun/JounWeapon"));
	}

	[Fact]
	public void ArrowsMoveChapterByChapterAndHideAtTheEnds()
	{
		ToStageSelect(902, 0);
		// From chapter 9, one right tap reaches chapter 10, the last, where the right arrow is
		// removed. Each arrow lands on its chapter's first stage.
		World.Tap(Panel + "m_RightButton");
		World.Run(1);
		Assert.Null(World.Find(Panel + "m_RightButton"));
		Assert.EndsWith("10-1", Label(Panel + "m_StageName"));
		World.Tap(Panel + "m_LeftButton");
		World.Run(1);
		Assert.NotNull(World.Find(Panel + "m_RightButton"));
		Assert.EndsWith("9-1", Label(Panel + "m_StageName"));
	}

	[Fact]
	public void SavedStagesSplitIntoChapterAndStageAndLaterChaptersStayLocked()
	{
		ToStageSelect(1003, 205);
		Assert.Equal(10, Data.Chapter);
		Assert.Equal(3, Data.Stage);
		Assert.Equal("五丈原 10-3", Label(Panel + "m_StageName"));
		Assert.Null(World.Find(Panel + "m_RightButton"));
		// With only 205 cleared, 10-3 is locked, so the start shows a message and stays on the
		// panel. With 1002 cleared, the same start opens the equipment purchase popup instead.
		World.Tap(Panel + "Button/GameStart");
		Assert.Equal("关卡未开启", Label(Screen + "UIMinipopupPanel/m_Label"));
		Assert.Equal(UI_PANEL.STAGESELECT_PANEL, Current);

		ToStageSelect(1003, 1002);
		World.Tap(Panel + "Button/GameStart");
		Assert.NotNull(World.Find(Screen + "UIPopUpPanel_BuyEquips"));
		Assert.Null(World.Find(Screen + "UIMinipopupPanel"));

		// With no saved stage, the select opens on 1-1.
		ToStageSelect(0, 0);
		Assert.Equal(1, Data.Chapter);
		Assert.Equal(1, Data.Stage);
		Assert.Equal("黄巾之乱 1-1", Label(Panel + "m_StageName"));
	}

	[Fact]
	public void StageStartNeedsTheStagesMandu()
	{
		ToStageSelect(102, 0);
		// One mandu, below the cost of 2, refuses the start and changes neither the mandu nor the
		// saved stage. Exactly 2 is enough and leaves 0.
		Data.SaveData(DataKey.Mandu, 1);
		World.Tap(Panel + "Button/GameStart");
		Assert.Equal(UI_PANEL.STAGESELECT_PANEL, Current);
		Assert.Equal(1, Singleton<PlayerAccountManager>.instance.Mandu);
		Assert.Equal(102, Data.GetIntData(DataKey.BeforePlayGame));

		Data.SaveData(DataKey.Mandu, 2);
		World.Tap(Panel + "Button/GameStart");
		Assert.Equal(UI_PANEL.LOADING_PANEL, Current);
		Assert.Equal(0, Singleton<PlayerAccountManager>.instance.Mandu);
	}

	[Fact]
	public void InfinityOpensAtCharacterLevelTen()
	{
		ToStageSelect(0, 0);
		// At level 9 infinity is refused with a message. At level 10 the game mode switches to
		// Infinity, and the load creates an InfinityManager.
		Data.SaveData(string.Format(DataKey.Level, PlayerCharacterType.joun), 9);
		World.Tap(Panel + "m_infinity");
		Assert.Equal("无限战场，角色等级达到10级后开放！", Label(Screen + "UIMinipopupPanel/m_Label"));
		Assert.Equal(UI_PANEL.STAGESELECT_PANEL, Current);

		Data.SaveData(string.Format(DataKey.Level, PlayerCharacterType.joun), 10);
		World.Tap(Panel + "m_infinity");
		Assert.Equal(GameMode.Infinity, Data.GETGameMode);
		World.Run(5);
		Assert.Equal(UI_PANEL.MAINGAME_PANEL, Current);
		Assert.NotNull(World.Find("InfinityManager"));
	}

	[Fact]
	public void PaymentsOnStageSelectGiveWhatTheirPayTypeSays()
	{
		ToStageSelect(102, 0);
		UIStageSelectPanel panel = World.Find(Screen + "UIStageSelectPanel").GetComponent<UIStageSelectPanel>();
		PluyginNotify notify = PluyginNotify.instance;
		PlayerAccountManager account = Singleton<PlayerAccountManager>.instance;
		int money = account.Money;
		int mandu = account.Mandu;

		notify.payType = PluyginNotify.PAY_TYPE.BUY_COINS_RIGHT_2;
		// A failed result gives nothing. Each success adds what its pay type grants and refreshes
		// the counts, with money shown with commas.
		panel.PayResult(false);
		Assert.Equal(money, account.Money);
		panel.PayResult(true);
		notify.payType = PluyginNotify.PAY_TYPE.EXCHANGE_MONEY2;
		panel.PayResult(true);
		Assert.Equal(money + Common.MONEY_RIGHT + Common.MONEY_LEFT, account.Money);
		Assert.Equal(NGUIHelper.ReturnNumberAddComma(account.Money), Label(Panel + "m_MoneyCount"));

		notify.payType = PluyginNotify.PAY_TYPE.BUY_MANDUS_RIGHT_2;
		panel.PayResult(true);
		notify.payType = PluyginNotify.PAY_TYPE.BUY_MANDUS_LEFT_2;
		panel.PayResult(true);
		// The two mandu packs together add 150.
		Assert.Equal(mandu + 150, account.Mandu);
		Assert.Equal((mandu + 150).ToString(), Label(Panel + "m_ManduCount"));

		notify.payType = PluyginNotify.PAY_TYPE.LEVEL_MAX;
		// LEVEL_MAX sets the character level to 30.
		panel.PayResult(true);
		Assert.Equal(30, account.CharacterLevel);

		UIStageButton stage = World.Find(Panel + "m_ScrollView/StageBar3/StageButton/3 - 4").GetComponent<UIStageButton>();
		// For UNLOCK_STAGE the target is the stage button. A paid answer records 304 as cleared,
		// selects the button and moves the panel to chapter 3.
		HostActivity.Current.PayAnswersPaid = true;
		notify.payType = PluyginNotify.PAY_TYPE.UNLOCK_STAGE;
		notify.target = stage;
		Singleton<Platform>.instance.smsPay("解锁关卡", "解锁关卡", "800", string.Empty);
		World.Run(0.1f);
		Assert.Equal(304, Data.GetIntData(DataKey.ClearStage));
		Assert.True(stage.Select);
		Assert.Equal(3, Data.Chapter);
		Assert.Equal("徐州 3-4", Label(Panel + "m_StageName"));
	}
}
