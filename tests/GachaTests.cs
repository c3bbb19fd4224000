/*
 * Covers the equipment gacha: the pick panel's prices, draws paid with gems or tickets, the result
 * panel's box animation and level-up display, and the HorizontalShake and RollingShake components
 * on their own. ToPickPanel starts a player who is past character select, launches the game and
 * taps Gacha in the lobby. Text and Sprite read a label's text or a sprite's name at a path, and
 * throw if nothing is there.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using DRARITECGLOBAL_COMMON;

public class GachaTests
{
	const string Screen = "UIRoot/UICamera/";
	const string Pick = Screen + "UIEquipItemPickPanel/";
	const string Result = Screen + "UIEquipItemPickResultPanel/";

	static DataManager Data
	{
		get { return Singleton<DataManager>.instance; }
	}

	static int Jewel
	{
		get { return Singleton<PlayerAccountManager>.instance.Jewel; }
	}

	static int ResultPanels
	{
		// Counts result panels directly under UIRoot/UICamera, so a test can see whether a tap
		// opened one more or a close removed one.
		get { return World.Find("UIRoot/UICamera").transform.Cast<Transform>().Count(child => child.name == "UIEquipItemPickResultPanel"); }
	}

	static string Text(string path)
	{
		return World.Find(path).GetComponent<UILabel>().text;
	}

	static string Sprite(string path)
	{
		return World.Find(path).GetComponent<UISprite>().spriteName;
	}

	// A player who has chosen a character opens the gacha over the lobby.
	static void ToPickPanel()
	{
		World.Reset();
		Data.SaveData(TutorialKey.CharacterSelectComplete, 1);
		World.Launch();
		World.Tap(Screen + "UILobbyPanel/mLobbyInfo/Gacha");
		World.Run(0.1f);
	}

	[Fact]
	public void LobbyShopGachaShowsTicketsOrGemPricesAndAGemDrawOpensTheResult()
	{
		ToPickPanel();
		// Labels 0 to 3 show a ticket count or a gem price for each button (1, 30, 1, 30). Only
		// button 0 has its ticket object shown.
		Assert.Equal(new[] { "1", "30", "1", "30" }, Enumerable.Range(0, 4).Select(i => Text(Pick + "m_CountLabels" + i)));
		Assert.NotNull(World.Find(Pick + "m_TicketObjects0"));
		Assert.Null(World.Find(Pick + "m_TicketObjects1"));

		// A quality draw spends gems, leaving Jewel at 20, and opens one result panel.
		World.Tap(Pick + "ArmorQuality");
		Assert.Equal(20, Jewel);
		Assert.Equal(1, ResultPanels);

		// A second draw while the result is open neither spends gems nor opens another panel.
		World.Tap(Pick + "CardQuality");
		Assert.Equal(20, Jewel);
		Assert.Equal(1, ResultPanels);
	}

	[Fact]
	public void ResultBoxShakesOpensAndShowsTheFixedItemLevelledUpThenCloseClosesBoth()
	{
		ToPickPanel();
		World.Tap(Pick + "ArmorQuality");
		GameObject box = World.Find(Result + "m_BoxSprite");
		// The sprite is set to box_close by hand. After 1 s the box is off the origin because it
		// is shaking. After 3.2 s in all it is back at the origin and shows box_open.
		box.GetComponent<UISprite>().spriteName = "box_close";
		World.Run(1);
		Assert.NotEqual(Vector3.zero, box.transform.localPosition);
		World.Run(2.2f);
		Assert.Equal(Vector3.zero, box.transform.localPosition);
		Assert.Equal("box_open", box.GetComponent<UISprite>().spriteName);

		// This draw raises Cloth's saved level to 2. The panel then shows the next level, Lv.3,
		// and its stat line.
		World.Run(1);
		Assert.Equal(2, Data.GetIntData(string.Format(DataKey.Level, "Cloth")));
		Assert.Equal("布衣", Text(Result + "m_ItemName"));
		Assert.Equal("grade_c1", Sprite(Result + "m_GradeTexts0"));
		Assert.Equal("Lv.3", Text(Result + "m_NextInfo/m_LevelLabel"));
		Assert.Equal("生命 +60", Text(Result + "m_NextInfo/m_InfoLabels0"));

		// Tapping BG replaces the box with the level-up object, and the level sprite moves from
		// lvimg_1 to lvimg_2 after 1.1 s. A tap on BlurTexture later shows the info object.
		World.Tap(Result + "BG");
		Assert.Equal("lvimg_1", Sprite(Result + "m_UpAniLvSprite"));
		Assert.NotNull(World.Find(Result + "m_LevelUpObject"));
		Assert.Null(World.Find(Result + "m_BoxSprite"));
		World.Run(1.1f);
		Assert.Equal("lvimg_2", Sprite(Result + "m_UpAniLvSprite"));
		World.Run(1.5f);
		World.Tap(Result + "BlurTexture");
		Assert.NotNull(World.Find(Result + "m_InfoObject"));

		// Close removes the result panel and the pick panel under it after a run.
		World.Tap(Result + "m_CloseButton");
		World.Run(1);
		Assert.Equal(0, ResultPanels);
		Assert.Null(World.Find(Screen + "UIEquipItemPickPanel"));
	}

	[Fact]
	public void ALevelOneItemIsDrawnFromTheGachaTableOnceTheTutorialIsCleared()
	{
		ToPickPanel();
		// With TutorialAllClear set, the icon is one of the same four IDs DataTests expects from
		// EquipGachaResult(14000003). The item is at level 1, so the next level shown is Lv.2.
		Data.SaveData(TutorialKey.TutorialAllClear, 1);
		World.Tap(Pick + "CardQuality");
		World.Run(4.2f);
		Assert.Contains(Sprite(Result + "m_EquipIcon"), new[] { "icon_5000003", "icon_5000007", "icon_6000005", "icon_6000007" });
		Assert.Equal("Lv.2", Text(Result + "m_NextInfo/m_LevelLabel"));

		// For a new level-1 item, BG keeps the box and shows neither the level-up object nor the
		// animation object.
		World.Tap(Result + "BG");
		Assert.NotNull(World.Find(Result + "m_BoxSprite"));
		World.Run(1);
		Assert.Null(World.Find(Result + "m_LevelUpObject"));
		Assert.Null(World.Find(Result + "m_AnimationObject"));
		Assert.Equal("lvimg_1", Sprite(Result + "m_InfoEquipLv"));

		// Repick closes the result panel but leaves the pick panel open.
		World.Tap(Result + "m_RepickButton");
		Assert.Equal(0, ResultPanels);
		Assert.NotNull(World.Find(Screen + "UIEquipItemPickPanel"));
	}

	[Fact]
	public void ButtonNamePicksTheTicketTheTutorialZeroesItAndOtherDrawsSpendATicketBeforeGems()
	{
		World.Reset();
		Singleton<Platform>.instance.tutorial = true;
		UIManager ui = Immortal<UIManager>.instance;
		// The tutorial panel is shown under the pick panel.
		ui.ShowPanel(UI_PANEL.TUTORIAL_PANEL);
		ui.ShowPanel(UI_PANEL.EQUIPPICK_PANEL);
		World.Run(0.1f);

		// In tutorial mode ArmorQuality opens nothing, while CardNormal draws with its ticket. The
		// card ticket count then reads 0, the armor ticket stays 1, gems stay 50, the tutorial
		// panel closes and label 2 shows the price 5.
		World.Tap(Pick + "ArmorQuality");
		Assert.Equal(0, ResultPanels);
		World.Tap(Pick + "CardNormal");
		Assert.Equal(1, ResultPanels);
		Assert.Equal(0, Data.GetIntData(DataKey.CardTicketN));
		Assert.Equal(1, Data.GetIntData(DataKey.ArmorTicketN));
		Assert.Equal(50, Jewel);
		Assert.Null(World.Find(Screen + "UITutorialPanel"));
		Assert.Equal("5", Text(Pick + "m_CountLabels2"));

		Singleton<Platform>.instance.tutorial = false;
		// Outside the tutorial, a normal draw spends its ticket first: ArmorTicketN goes from 1 to
		// 0 and Jewel stays 50. The label then shows the gem price 5.
		World.Tap(Pick + "ArmorNormal");
		Assert.Equal(50, Jewel);
		Assert.Equal(0, Data.GetIntData(DataKey.ArmorTicketN));
		Assert.Equal(2, ResultPanels);
		Assert.Equal("5", Text(Pick + "m_CountLabels0"));
		// With no ticket left, the next draw costs 5 gems, 50 → 45. Result panels stack, one per
		// draw.
		World.Tap(Pick + "ArmorNormal");
		Assert.Equal(45, Jewel);
		Assert.Equal(3, ResultPanels);
	}

	[Fact]
	public void ShakesMoveTheirObjectAndStopWhereItBegan()
	{
		World.Reset();
		GameObject box = new GameObject("Box");
		// Starting from x = 5, the box is at x = 15 after 0.03 s. A non-looping shake has ended
		// within 1 s and puts the box back at x = 5.
		box.transform.localPosition = new Vector3(5f, 0f, 0f);
		HorizontalShake shake = box.AddComponent<HorizontalShake>();
		shake.StartShake(shake, false);
		World.Run(0.03f);
		Assert.Equal(new Vector3(15f, 0f, 0f), box.transform.localPosition);
		World.Run(1);
		Assert.False(shake.isShake);
		Assert.Equal(new Vector3(5f, 0f, 0f), box.transform.localPosition);

		// A looping shake is still running after 1 s until AllStopShake, and then the box is back
		// at x = 5.
		shake.StartShake(shake, true);
		World.Run(1);
		Assert.True(shake.isShake);
		shake.AllStopShake();
		World.Run(0.5f);
		Assert.Equal(new Vector3(5f, 0f, 0f), box.transform.localPosition);

		RollingShake roll = box.AddComponent<RollingShake>();
		// With revertShakeScaling at 0.5 and isRevertBasePos off, the roll passes x = 0 at 0.07 s
		// and ends at x = 6.5, not at 5.
		roll.revertShakeScaling = 0.5f;
		roll.StartShake(roll, false);
		World.Run(0.07f);
		Assert.Equal(new Vector3(0f, 0f, 0f), box.transform.localPosition);
		World.Run(1);
		Assert.False(roll.isShake);
		Assert.Equal(new Vector3(6.5f, 0f, 0f), box.transform.localPosition);
		// With isRevertBasePos on, the next roll ends at 6.5, where that roll began.
		roll.isRevertBasePos = true;
		roll.StartShake(roll, false);
		World.Run(1);
		Assert.Equal(new Vector3(6.5f, 0f, 0f), box.transform.localPosition);
	}
}
