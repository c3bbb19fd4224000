/*
 * Starts the game from fresh or saved state and follows it through the UI state machine, the intro
 * cartoon, the loading panel and the panel manager. States reads the shared UIStateManager, and
 * the two helpers let different paths reach and check the same point. Many checks sit on either
 * side of a World.Run, because state changes and panel swaps take effect on later frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using DRARITECGLOBAL_COMMON;

public class RuntimeTests
{
	const string Screen = "UIRoot/UICamera/";

	static UIStateManager States
	{
		get { return Immortal<UIStateManager>.instance; }
	}

	static void NewPlayerToCartoon()
	{
		// A fresh start has no character chosen, so the game opens on character select, and OK
		// leads to the cartoon within the half-second run.
		World.Start();
		World.Tap(Screen + "UICharacterSelectPanel/m_OkBtn");
		World.Run(0.5f);
		Assert.Equal(UIStateManager.UI_STATE.STATE_CARTOON, States.FSM.Current_State);
	}

	static void AssertFirstGameLoading()
	{
		Assert.Equal(UIStateManager.UI_STATE.STATE_MAINGAME, States.FSM.Current_State);
		Assert.Equal(UI_PANEL.LOADING_PANEL, Immortal<UIManager>.instance.curPanel);
		Assert.NotNull(World.Find(Screen + "UIAsyncLoadingPanel"));
		Assert.Null(World.Find(Screen + "UICartoonPanel"));
		// The first game is chapter 0, not chapter 1.
		Assert.Equal(0, Singleton<DataManager>.instance.Chapter);
		Assert.Equal(1, Singleton<DataManager>.instance.Stage);
	}

	[Fact]
	public void StartDoesHostSetUpAndIntroLeadsToCharacterSelect()
	{
		World.Reset();
		// The fourth ad rule field, 40, becomes the ad point cost, and the position list is kept
		// as given.
		HostActivity.Current.AdRuleData = "0|30|20|40";
		HostActivity.Current.AdPositionData = "5|6|7|8|9";
		World.Launch();

		Platform platform = Singleton<Platform>.instance;
		Assert.Contains("InitializeSms", HostActivity.Current.Log);
		Assert.False(platform.pay_debug);
		Assert.Equal(40, Platform.adPointCost);
		Assert.Equal(new[] { 5, 6, 7, 8, 9 }, platform.adPositionId);
		// The player counts as new because no guide progress is saved.
		Assert.True(platform.tutorial);

		DataManager data = Singleton<DataManager>.instance;
		// Without saves, music volume defaults to 0.8 and effects to 1.0, and the music is already
		// playing at 0.8 after launch.
		Assert.Equal(0.8f, data.GetFloatData(DataKey.BGM));
		Assert.Equal(1.0f, data.GetFloatData(DataKey.SFXVOICE));
		Assert.Equal(0.8f, Immortal<AudioManager>.instance.bgmSoundObj.volume);
		Assert.True(Immortal<AudioManager>.instance.bgmSoundObj.isPlaying);

		Assert.Equal(UIStateManager.UI_STATE.STATE_CHARACTERSELECT, States.FSM.Current_State);
		Assert.Equal(UI_PANEL.CHARACTERSELECT_PANEL, Immortal<UIManager>.instance.curPanel);
		Assert.NotNull(World.Find(Screen + "UICharacterSelectPanel"));
		Assert.Null(World.Find(Screen + "UIIntroPanel"));
	}

	[Fact]
	public void SavesWrittenBeforeAQuitAreReadBackByTheNextStart()
	{
		string file = System.IO.Path.GetTempFileName();
		try
		{
			World.Reset();
			// Backing PlayerPrefs with the temp file lets the saves outlive Reset. After Quit and
			// a relaunch on the same file, character select counts as done, so the start lands in
			// the lobby.
			PlayerPrefs.Open(file);
			World.Launch();
			World.Tap(Screen + "UICharacterSelectPanel/m_OkBtn");
			Engine.Quit();

			World.Reset();
			PlayerPrefs.Open(file);
			World.Launch();
			Assert.Equal(UIStateManager.UI_STATE.STATE_LOBBY, States.FSM.Current_State);
		}
		finally
		{
			System.IO.File.Delete(file);
		}
	}

	[Fact]
	public void GuideFinishedPlayerIsNotNew()
	{
		World.Reset();
		// Saving the last tutorial step is enough for the start to treat the player as not new.
		Singleton<DataManager>.instance.SaveData(DataKey.TutorialStepType, (int)Tutorial_Equipment.TutorialStepTypes.End);
		World.Launch();
		Assert.False(Singleton<Platform>.instance.tutorial);
	}

	[Fact]
	public void CartoonNextThroughEveryFrameAndStartSkipBothStartTheFirstGame()
	{
		NewPlayerToCartoon();
		UICartoonPanel cartoon = World.Find(Screen + "UICartoonPanel").GetComponent<UICartoonPanel>();
		// Each next tap moves one frame. The state stays cartoon until the frames run out, and
		// then the first game loads. The start button skips all the frames at once.
		for (int frame = 0; frame < cartoon.cartoons.Length; frame++)
		{
			Assert.Equal(UIStateManager.UI_STATE.STATE_CARTOON, States.FSM.Current_State);
			World.Tap(Screen + "UICartoonPanel/nextButton");
			World.Run(0.5f);
		}
		AssertFirstGameLoading();

		NewPlayerToCartoon();
		World.Tap(Screen + "UICartoonPanel/gameStartButton");
		AssertFirstGameLoading();
	}

	[Fact]
	public void LoadingPanelShowsProgressAndATipThenPlays()
	{
		World.Reset();
		States.ChangeState(UIStateManager.UI_STATE.STATE_MAINGAME);
		// One second in, the bar sits between 0.1 and 0.9 and the tip is one of the '|'-separated
		// entries of Tips.txt. Five more seconds finish the load.
		World.Run(1);

		UIAsyncLoadingPanel loading = World.Find(Screen + "UIAsyncLoadingPanel").GetComponent<UIAsyncLoadingPanel>();
		string[] tips = System.IO.File.ReadAllText(System.AppContext.BaseDirectory + "Resources/Tables/Tips.txt").Split('|');
		Assert.Contains(loading.tips.text, tips);
		Assert.InRange(loading.progressBar.value, 0.1f, 0.9f);

		World.Run(5);
		Assert.Null(World.Find(Screen + "UIAsyncLoadingPanel"));
		Assert.NotNull(World.Find(Screen + "UIMainGamePanel"));
		Assert.Equal(UI_PANEL.MAINGAME_PANEL, Immortal<UIManager>.instance.curPanel);
		Assert.Equal(UIStateManager.UI_STATE.STATE_MAINGAME, States.FSM.Current_State);
	}

	[Fact]
	public void StateMachineMovesOnlyAlongItsTransitions()
	{
		World.Reset();
		UIManager ui = Immortal<UIManager>.instance;
		States.ChangeState(UIStateManager.UI_STATE.STATE_INTRO);
		// BACK from intro does not change the state at once: it stays INTRO until the run and then
		// reaches character select.
		States.ActionEvent(UIStateManager.UI_ACTION.ACTION_BACK);
		Assert.Equal(UIStateManager.UI_STATE.STATE_INTRO, States.FSM.Current_State);
		World.Run(0.1f);
		Assert.Equal(UIStateManager.UI_STATE.STATE_CHARACTERSELECT, States.FSM.Current_State);
		// NEXT changes the state at once, but the panel follows only after a frame has run.
		States.ActionEvent(UIStateManager.UI_ACTION.ACTION_NEXT);
		Assert.Equal(UIStateManager.UI_STATE.STATE_LOBBY, States.FSM.Current_State);
		Assert.Equal(UI_PANEL.CHARACTERSELECT_PANEL, ui.curPanel);
		World.Run(0.1f);
		Assert.Equal(UI_PANEL.Lobby_PANEL, ui.curPanel);
		States.ActionEvent(UIStateManager.UI_ACTION.ACTION_NEXT);
		Assert.Equal(UIStateManager.UI_STATE.STATE_STAGESELECT, States.FSM.Current_State);
		States.ActionEvent(UIStateManager.UI_ACTION.ACTION_BACK);
		Assert.Equal(UIStateManager.UI_STATE.STATE_LOBBY, States.FSM.Current_State);
		// Two NEXTs go from lobby to stage select to main game, whose first panel is the loading
		// one. INFINITY then swaps in the main game panel without a run.
		States.ActionEvent(UIStateManager.UI_ACTION.ACTION_NEXT);
		States.ActionEvent(UIStateManager.UI_ACTION.ACTION_NEXT);
		World.Run(0.1f);
		Assert.Equal(UI_PANEL.LOADING_PANEL, ui.curPanel);
		States.ActionEvent(UIStateManager.UI_ACTION.ACTION_INFINITY);
		Assert.Equal(UI_PANEL.MAINGAME_PANEL, ui.curPanel);
		World.Run(0.1f);
		// The lobby's first-entry offer is a popup of its own; the states' panels are gone.
		Assert.Equal(new[] { "UIMainGamePanel" }, World.Find("UIRoot/UICamera").transform.Cast<Transform>().Select(child => child.name).Where(name => !name.StartsWith("UIPopUpPanel")));

		// Once character select is saved as complete, NEXT from intro goes straight to the lobby.
		Singleton<DataManager>.instance.SaveData(TutorialKey.CharacterSelectComplete, 1);
		States.ChangeState(UIStateManager.UI_STATE.STATE_INTRO);
		States.ActionEvent(UIStateManager.UI_ACTION.ACTION_NEXT);
		Assert.Equal(UIStateManager.UI_STATE.STATE_LOBBY, States.FSM.Current_State);
	}

	[Fact]
	public void PanelsShowClearAndHideUnderTheUICameraAndManduTimeRefills()
	{
		World.Reset();
		UIManager ui = Immortal<UIManager>.instance;
		// ShowPanel builds the panel under the UI camera with its background at baseBgAlpha.
		UIPanelBase popup = ui.ShowPanel(UI_PANEL.MINIPOPUP_PANEL);
		Assert.IsType<UIMinipopupPanel>(popup);
		Assert.Same(popup.gameObject, World.Find(Screen + "UIMinipopupPanel"));
		Assert.Equal(popup.baseBgAlpha, World.Find(Screen + "UIMinipopupPanel/BG").GetComponent<UISprite>().alpha);

		// An animated clear takes half a second. The async flag is false while it runs and true
		// once the background alpha has reached 0.
		ui.ClearPanel(popup.gameObject, UI_PANEL.MINIPOPUP_PANEL, true);
		Assert.False(ui.GETAsyncClearPanelState);
		World.Run(0.5f);
		Assert.True(ui.GETAsyncClearPanelState);
		Assert.Equal(0f, World.Find(Screen + "UIMinipopupPanel/BG").GetComponent<UISprite>().alpha);
		ui.HidePanel(UI_PANEL.MINIPOPUP_PANEL);
		World.Run(0.1f);
		Assert.Null(World.Find(Screen + "UIMinipopupPanel"));
		Assert.Null(ui.ShowPanel(UI_PANEL.MAINGAME_PANEL, false, false));

		int mandu = Singleton<PlayerAccountManager>.instance.Mandu;
		// Mandu_Time counts down once per second. With 1 second left nothing has been given yet,
		// and the next second adds one mandu and restarts the count at its full value.
		int seconds = ui.Mandu_Time;
		World.Run(seconds - 1);
		Assert.Equal(mandu, Singleton<PlayerAccountManager>.instance.Mandu);
		Assert.Equal(1, ui.Mandu_Time);
		World.Run(1);
		Assert.Equal(mandu + 1, Singleton<PlayerAccountManager>.instance.Mandu);
		Assert.Equal(seconds, ui.Mandu_Time);
	}
}
