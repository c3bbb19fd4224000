/*
 * Drives battle starts, the lobby equipment guide and the in-game hints through the shared
 * Singleton and Immortal managers and the World helper, then checks scene objects found by path,
 * Time.timeScale and saved DataManager keys. Every test calls World.Reset first, because the
 * managers and the static Tutorial_Equipment step fields keep their state from one test to the
 * next. Most tests change a UI state or a step, run the world for a while so the change takes
 * effect, and then look objects up under the Screen path. TapScreen and Enabled are the shared
 * helpers for the hint tests.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using DRARITECGLOBAL_COMMON;

public class BattleTests
{
	/// <summary>
	/// All scene paths below start here. Buttons points at the main-game panel's button group,
	/// which Enabled reads.
	/// </summary>
	const string Screen = "UIRoot/UICamera/";
	const string Buttons = Screen + "UIMainGamePanel/Button/";

	static DataManager Data
	{
		get { return Singleton<DataManager>.instance; }
	}

	[Fact]
	public void StageStartLoadsEachCharacterWithItsWeaponSkinAndPlaysInEachMode()
	{
		// The three arrays are parallel: index i pairs a scene-object name, a weapon item ID and a
		// PlayerCharacterType. The loops therefore make 3 characters × 2 modes = 6 separate stage
		// starts.
		string[] names = { "Joun", "Kuwanwoo", "Jangbi" };
		int[] weapons = { 4010001, 4020001, 4030001 };
		PlayerCharacterType[] characters = { PlayerCharacterType.joun, PlayerCharacterType.kuwan, PlayerCharacterType.jangbi };
		for (int i = 0; i < characters.Length; i++)
		{
			foreach (GameMode mode in new[] { GameMode.Normal, GameMode.Infinity })
			{
				// Reset sits inside the inner loop, so none of the six runs sees objects or
				// equipment left over from the run before it.
				World.Reset();
				Singleton<PlayerAccountManager>.instance.selectChar = characters[i];
				// The weapon is equipped before the state change, and the skin check at the end
				// expects the stage to use it.
				EquipItemInfo weapon = Data.GetEquipItemInfo(weapons[i]);
				Singleton<EquipItemManager>.instance.EquipItem(equipitemType.Weapon, weapon);
				Data.Chapter = 1;
				Data.Stage = 1;
				Data.GETGameMode = mode;
				Immortal<UIStateManager>.instance.ChangeState(UIStateManager.UI_STATE.STATE_MAINGAME);
				// The assertions expect loading to be over after this run, with the ResourcesLoad
				// object already gone.
				World.Run(5);

				Assert.Equal(UI_PANEL.MAINGAME_PANEL, Immortal<UIManager>.instance.curPanel);
				Assert.Null(World.Find("ResourcesLoad"));
				// Exactly one manager object exists for each mode: MapManager for Normal and
				// InfinityManager for Infinity.
				Assert.Equal(mode == GameMode.Normal, World.Find("MapManager") != null);
				Assert.Equal(mode == GameMode.Infinity, World.Find("InfinityManager") != null);

				GameObject pc = World.Find("PCGroup/" + names[i]);
				PCBehavior player = Immortal<InGamePlayManager>.instance.GetPlayer;
				Assert.Same(pc, player.gameObject);
				// The player is expected to stand on its recorded original position.
				Assert.Equal(player.GroundPosition, player.GETPCOriginalPos);

				// The skin is found by a name built from the character and weapon names, for
				// example names[0] + weapon.name + "_80size". Assert.Same requires the weapon
				// sprite's collection to hold that very materialInsts array.
				tk2dSprite weaponSprite = World.Find("PCGroup/" + names[i] + "/" + names[i] + "Weapon").GetComponent<tk2dSprite>();
				tk2dSpriteCollectionData skin = World.Find(names[i] + weapon.name + "_80size").GetComponent<tk2dSpriteCollectionData>();
				Assert.Same(skin.materialInsts, weaponSprite.Collection.materialInsts);
			}
		}
	}

	[Fact]
	public void PaidLevelMaxAndBackToGameReachTheCharacter()
	{
		World.Reset();
		// A bare PCBehavior on an object named Joun serves as the pay target, and no stage is
		// loaded.
		PCBehavior player = new GameObject("Joun").AddComponent<PCBehavior>();
		PluyginNotify notify = PluyginNotify.instance;
		// The host is set to answer paid. With payType LEVEL_MAX and this target, CharacterLevel
		// is expected to be 30 after a short run.
		HostActivity.Current.PayAnswersPaid = true;

		notify.payType = PluyginNotify.PAY_TYPE.LEVEL_MAX;
		notify.target = player;
		Singleton<Platform>.instance.smsPay("一键满级", "一键满级", string.Empty, string.Empty);
		World.Run(0.1f);
		Assert.Equal(30, Singleton<PlayerAccountManager>.instance.CharacterLevel);

		// timeScale is zeroed first so the resume can be seen. Under BACK_TO_GAME, a failed result
		// leaves the game at 0 and a successful one sets it back to 1.
		Time.timeScale = 0;
		notify.payType = PluyginNotify.PAY_TYPE.BACK_TO_GAME;
		player.PayResult(false);
		Assert.Equal(0, Time.timeScale);
		player.PayResult(true);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void NewPlayersLobbyGuidesTheArmorButtonAndATapOnTheCloneRunsIt()
	{
		World.Reset();
		// With tutorial on, entering the lobby starts the equipment guide at step type 1 and step
		// Armor_1.
		Singleton<Platform>.instance.tutorial = true;
		Immortal<UIStateManager>.instance.ChangeState(UIStateManager.UI_STATE.STATE_LOBBY);
		World.Run(0.5f);

		Assert.Equal(1, Data.GetIntData(DataKey.TutorialStepType));
		Assert.Equal(Tutorial_Equipment.TutorialSteps.Armor_1, Tutorial_Equipment.GetTutorialStep());
		// The guide shows a clone of the Armor button on the pay-shade panel, and
		// Tutorial_Equipment.btn must be that same clone. At this step there is no Label on the
		// shade, and the clone's sprite animation is set to real time.
		GameObject clone = World.Find(Screen + "UIPanel_PayShade/Armor(Clone)");
		Assert.Same(Tutorial_Equipment.btn, clone);
		Assert.Null(World.Find(Screen + "UIPanel_PayShade/Label"));
		Assert.True(clone.GetComponentInChildren<UISpriteAnimation>().isRealTIme);

		// Tapping the clone must act like the Armor button: the equipment list shows the armor
		// title. The tap also removes the clone and moves the guide to Armor_2 with a Buy clone.
		World.Tap(Screen + "UIPanel_PayShade/Armor(Clone)");
		Assert.Equal("EquiTitle_armor", World.Find(Screen + "UILobbyPanel/mLobbyRank/m_EquipListSprite").GetComponent<UISprite>().spriteName);
		// The check uses == instead of Assert.Null, which tests the reference itself. The
		// destroyed clone is expected to compare equal to null.
		Assert.True(clone == null);
		Assert.Equal(Tutorial_Equipment.TutorialSteps.Armor_2, Tutorial_Equipment.GetTutorialStep());
		Assert.NotNull(World.Find(Screen + "UIPanel_PayShade/Buy(Clone)"));
	}

	[Fact]
	public void LobbyGuideGoesThroughEveryStepInOrderAndEndsTheTutorial()
	{
		World.Reset();
		Singleton<Platform>.instance.tutorial = true;
		// Saved before the lobby opens, so the whole guide runs with 100000 money available.
		Data.SaveData(DataKey.Money, 100000);
		UIStateManager states = Immortal<UIStateManager>.instance;
		states.ChangeState(UIStateManager.UI_STATE.STATE_LOBBY);
		World.Run(0.5f);
		List<string> steps = new List<string>(), tapped = new List<string>();
		// The cap of 40 passes means a guide that stops advancing fails on the steps list instead
		// of looping forever. The loop ends early once TutorialAllClear is set.
		for (int i = 0; i < 40 && Data.GetIntData(TutorialKey.TutorialAllClear) == 0; i++)
		{
			if (Tutorial_Equipment.btn == null)
			{
				// A stage played: the battle's end brings the player back to stage select.
				steps.Add("reopen");
				// Each "reopen" in the expected list marks one pass through this branch, and there
				// are three of them.
				Data.SaveData(DataKey.ClearStage, 104);
				states.ChangeState(UIStateManager.UI_STATE.STATE_STAGESELECT);
				World.Run(0.5f);
				continue;
			}
			// The step type and step are recorded before the tap, for example "Armor_Buy Armor_1".
			steps.Add(Tutorial_Equipment.GetTutorialStepType() + " " + Tutorial_Equipment.GetTutorialStep());
			tapped.Add(Tutorial_Equipment.btn.name);
			// This calls the OnClick handlers on the guide button's object directly, so the test
			// needs no scene path for clones that move around.
			Tutorial_Equipment.btn.SendMessage("OnClick");
			World.Run(0.5f);
		}
		// Armor_5 and Armor_9 never appear. At a change of step type, the new type shows with the
		// old group's last step, as in "Weapon_Strengthen Armor_13" and "Treasure_Strengthen
		// Weapon_8".
		Assert.Equal(new[] {
			"Armor_Buy Armor_1", "Armor_Buy Armor_2", "Armor_Buy Armor_3", "Armor_Equip Armor_4",
			"Armor_Strengthen Armor_6", "Armor_Strengthen Armor_7", "Armor_Strengthen Armor_8", "Armor_Start Armor_10",
			"Armor_Start Armor_11", "reopen", "Armor_Start Armor_12", "reopen", "Weapon_Strengthen Armor_13",
			"Weapon_Strengthen Weapon_1", "Weapon_Strengthen Weapon_2", "Weapon_Strengthen Weapon_3",
			"Weapon_Strengthen Weapon_4", "Weapon_Start Weapon_5", "Weapon_Start Weapon_6", "Weapon_Start Weapon_7",
			"reopen", "Treasure_Strengthen Weapon_8", "Treasure_Strengthen Treasure_1",
			"Treasure_Strengthen Treasure_2", "Treasure_Strengthen Treasure_3", "Treasure_Strengthen Treasure_4",
			"End Treasure_5" }, steps);
		// Only the first 12 taps are checked. "(Clone)" is stripped because the guide's buttons
		// are clones named after their originals.
		Assert.Equal(new[] { "Armor", "Buy", "Ok", "EquipButton", "Bar", "strengthen", "OK", "BaseExit", "Start", "GameStart", "MainButton", "Weapon" },
			tapped.GetRange(0, 12).Select(name => name.Replace("(Clone)", "")));
		Assert.Equal(1, Data.GetIntData(TutorialKey.TutorialAllClear));
		// At the end, the TutorialStepType key holds the End value of TutorialStepTypes.
		Assert.Equal((int)Tutorial_Equipment.TutorialStepTypes.End, Data.GetIntData(DataKey.TutorialStepType));
	}

	/// <summary>
	/// Presses mouse button 0 and runs briefly, so a hint waiting for a tap anywhere sees it. A
	/// hint can be waiting even at timeScale 0.
	/// </summary>
	static void TapScreen()
	{
		Input.SetMouseButtonDown(0, true);
		World.Run(0.1f);
	}

	/// <summary>
	/// Reads a main-game button's isEnabled. If the button is missing, Find returns null and the
	/// GetComponent call throws.
	/// </summary>
	static bool Enabled(string button)
	{
		return World.Find(Buttons + button).GetComponent<UIButton>().isEnabled;
	}

	[Fact]
	public void TutorialGameWeakPointHintPausesPlayUntilATap()
	{
		World.Reset();
		Singleton<Platform>.instance.tutorial = true;
		Immortal<UIStateManager>.instance.ChangeState(UIStateManager.UI_STATE.STATE_MAINGAME);
		World.Run(5);

		// Setting the static step and then calling DTankTutorialNext shows the weak-point hint.
		// Play is then expected to be paused, with the attack button disabled, until a tap.
		Tutorial_Equipment.DTankTutorialStep = Tutorial_Equipment.DTankTutorialSteps.HitPointText1;
		Tutorial_Equipment.DTankTutorialNext();
		World.Run(0.5f);
		Assert.Equal(0, Time.timeScale);
		Assert.False(Enabled("AttackButton"));
		Assert.StartsWith("每个BOSS都有它的弱点", World.Find(Screen + "UIMainGamePanel/HelpText").GetComponent<UILabel>().text);

		// A single tap resumes play, removes the help text, enables the super button and moves the
		// step on to HitPointText3.
		TapScreen();
		Assert.Equal(1, Time.timeScale);
		Assert.True(Enabled("SuperButton"));
		Assert.Null(World.Find(Screen + "UIMainGamePanel/HelpText"));
		Assert.Equal(Tutorial_Equipment.DTankTutorialSteps.HitPointText3, Tutorial_Equipment.DTankTutorialStep);
	}

	[Fact]
	public void HitPointAndFireHintsStepOnTapsAndTheCardHintShowsOnce()
	{
		World.Reset();
		// Only the main-game panel and an InGameTutorialStates object are set up; no stage is
		// loaded.
		Immortal<UIManager>.instance.ShowPanel(UI_PANEL.MAINGAME_PANEL);
		new GameObject("InGameTutorialGo").AddComponent<InGameTutorialStates>();

		Tutorial_Equipment.DTankTutorialStep = Tutorial_Equipment.DTankTutorialSteps.HitPoint1;
		Tutorial_Equipment.DTankTutorialNext();
		// A touchCount of 1 during the run carries the steps from HitPoint1 to HitPoint4. It is
		// set back to 0 so that the TapScreen calls that follow are the only input.
		Input.touchCount = 1;
		World.Run(0.5f);
		Assert.Equal(Tutorial_Equipment.DTankTutorialSteps.HitPoint4, Tutorial_Equipment.DTankTutorialStep);
		Input.touchCount = 0;
		// Two taps reach HitPoint8. There play is paused, a finger marker sits on the attack
		// button, and the jump button is disabled.
		TapScreen();
		TapScreen();
		Assert.Equal(Tutorial_Equipment.DTankTutorialSteps.HitPoint8, Tutorial_Equipment.DTankTutorialStep);
		Assert.Equal(0, Time.timeScale);
		Assert.True(Enabled("AttackButton"));
		Assert.False(Enabled("JumpButton"));
		Assert.NotNull(World.Find(Buttons + "AttackButton/Finger(Clone)"));
		// At HitPoint8 a screen tap does not advance the step. Only an explicit DTankTutorialNext
		// does, and it resumes play and removes the finger.
		TapScreen();
		Assert.Equal(Tutorial_Equipment.DTankTutorialSteps.HitPoint8, Tutorial_Equipment.DTankTutorialStep);
		Tutorial_Equipment.DTankTutorialNext();
		World.Run(0.1f);
		Assert.Equal(1, Time.timeScale);
		Assert.Null(World.Find(Buttons + "AttackButton/Finger(Clone)"));
		TapScreen();
		TapScreen();
		Assert.Equal(Tutorial_Equipment.DTankTutorialSteps.End, Tutorial_Equipment.DTankTutorialStep);

		// The fire-point hint pauses at once, with no run needed. The DTankTutorialSteps key stays
		// 0 until the final tap, which saves 19.
		Tutorial_Equipment.DTankTutorialStep = Tutorial_Equipment.DTankTutorialSteps.FirePoint1;
		Tutorial_Equipment.DTankTutorialNext();
		Assert.Equal(0, Time.timeScale);
		Assert.True(Enabled("JumpButton"));
		TapScreen();
		Assert.Equal(1, Time.timeScale);
		World.Run(0.5f);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(Tutorial_Equipment.DTankTutorialSteps.FirePoint4, Tutorial_Equipment.DTankTutorialStep);
		Assert.Equal(0, Data.GetIntData(DataKey.DTankTutorialSteps));
		TapScreen();
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(19, Data.GetIntData(DataKey.DTankTutorialSteps));

		// The first Card_AddHP pauses play with only the super button enabled, and the second ends
		// the hint. A third call no longer pauses, which shows the hint runs once.
		Tutorial_Equipment.SetCardTutorialStep(Tutorial_Equipment.CardTutorialSteps.Start);
		Tutorial_Equipment.Card_AddHP();
		Assert.Equal(0, Time.timeScale);
		Assert.True(Enabled("SuperButton"));
		Assert.False(Enabled("SkillButton"));
		Assert.Equal((int)Tutorial_Equipment.CardTutorialSteps.point1, Data.GetIntData("CardTutorialStep"));
		Tutorial_Equipment.Card_AddHP();
		Assert.Equal(1, Time.timeScale);
		Assert.Equal((int)Tutorial_Equipment.CardTutorialSteps.End, Data.GetIntData("CardTutorialStep"));
		Tutorial_Equipment.Card_AddHP();
		Assert.Equal(1, Time.timeScale);
		Assert.True(Enabled("SkillButton"));
	}
}
