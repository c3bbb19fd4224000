/*
 * Screen state machine: ActionEvent maps the current UI_STATE and an action to the next state.
 * ChangeState sets that state and, one frame later, shows its screen through ShowScreen, which
 * first hides UIManager's current panel. Entering the main game shows a loading panel and starts
 * ResourcesLoadAll. Update pushes the loading bar toward 0.9, and a later NEXT or INFINITY action
 * fills it and shows the main game panel.
 */
using UnityEngine;
using System.Collections;
using DRARITECGLOBAL_COMMON;

public class UIStateManager : Immortal<UIStateManager>
{
	public enum UI_STATE
	{
		STATE_NONE,
		STATE_INTRO,
		STATE_CHARACTERSELECT,
		STATE_CARTOON,
		STATE_LOBBY,
		STATE_STAGESELECT,
		STATE_MAINGAME,
	}

	public enum UI_ACTION
	{
		ACTION_NEXT,
		ACTION_BACK,
		ACTION_FIRSTEVENT,
		ACTION_INFINITY,
	}

	public class StateMachine
	{
		public UI_STATE Current_State;
	}

	public StateMachine FSM = new StateMachine();

	private UIAsyncLoadingPanel m_LoadingPanel;

	void Update()
	{
		// The bar creeps up by 0.4 per second but stops below 0.9; only progressBar100Refresh
		// completes it.
		if (m_LoadingPanel != null && m_LoadingPanel.progressBar.value < 0.9f)
		{
			m_LoadingPanel.progressBarValueRefresh(Time.deltaTime * 0.4f);
		}
	}

	public void ActionEvent(UI_ACTION action)
	{
		switch (FSM.Current_State)
		{
			case UI_STATE.STATE_INTRO:
				if (action == UI_ACTION.ACTION_NEXT)
				{
					// A saved flag of 1 means a character was already chosen, so the lobby
					// follows; any other value leads to character select.
					bool isSelected = Singleton<DataManager>.instance.GetIntData(TutorialKey.CharacterSelectComplete) == 1;
					ChangeState(isSelected ? UI_STATE.STATE_LOBBY : UI_STATE.STATE_CHARACTERSELECT);
				}
				break;
			case UI_STATE.STATE_CHARACTERSELECT:
				if (action == UI_ACTION.ACTION_FIRSTEVENT)
				{
					ChangeState(UI_STATE.STATE_CARTOON);
				}
				else if (action == UI_ACTION.ACTION_NEXT)
				{
					ChangeState(UI_STATE.STATE_LOBBY);
				}
				break;
			case UI_STATE.STATE_CARTOON:
				if (action == UI_ACTION.ACTION_FIRSTEVENT)
				{
					// The cartoon leads straight into chapter 0, stage 1.
					Singleton<DataManager>.instance.Chapter = 0;
					Singleton<DataManager>.instance.Stage = 1;
					ChangeState(UI_STATE.STATE_MAINGAME);
				}
				break;
			case UI_STATE.STATE_LOBBY:
				if (action == UI_ACTION.ACTION_NEXT)
				{
					ChangeState(UI_STATE.STATE_STAGESELECT);
				}
				break;
			case UI_STATE.STATE_STAGESELECT:
				if (action == UI_ACTION.ACTION_BACK)
				{
					ChangeState(UI_STATE.STATE_LOBBY);
				}
				else if (action == UI_ACTION.ACTION_NEXT)
				{
					ChangeState(UI_STATE.STATE_MAINGAME);
				}
				break;
			case UI_STATE.STATE_MAINGAME:
				// m_LoadingPanel is cleared after use, so a second action does nothing.
				if ((action == UI_ACTION.ACTION_NEXT || action == UI_ACTION.ACTION_INFINITY) && m_LoadingPanel != null)
				{
					m_LoadingPanel.progressBar100Refresh();
					m_LoadingPanel = null;
					ShowScreen(UI_PANEL.MAINGAME_PANEL);
				}
				break;
		}
	}

	/// <summary>
	/// The state changes at once; its screen is shown on the next frame, once the click that asked
	/// for it has been handled (the lobby guide looks at the current panel in between).
	/// </summary>
	public void ChangeState(UI_STATE state)
	{
		FSM.Current_State = state;
		StartCoroutine(ShowState(state));
	}

	private IEnumerator ShowState(UI_STATE state)
	{
		yield return null;
		switch (state)
		{
			case UI_STATE.STATE_INTRO:
				ShowScreen(UI_PANEL.INTRO_PANEL);
				break;
			case UI_STATE.STATE_CHARACTERSELECT:
				ShowScreen(UI_PANEL.CHARACTERSELECT_PANEL);
				break;
			case UI_STATE.STATE_CARTOON:
				ShowScreen(UI_PANEL.CARTOON_PANEL);
				break;
			case UI_STATE.STATE_LOBBY:
				ShowScreen(UI_PANEL.Lobby_PANEL);
				break;
			case UI_STATE.STATE_STAGESELECT:
				ShowScreen(UI_PANEL.STAGESELECT_PANEL);
				break;
			case UI_STATE.STATE_MAINGAME:
				m_LoadingPanel = ShowScreen(UI_PANEL.LOADING_PANEL) as UIAsyncLoadingPanel;
				ResourcesLoad.instance.ResourcesLoadAll();
				break;
		}
	}

	private UIPanelBase ShowScreen(UI_PANEL panel)
	{
		UIManager uiManager = Immortal<UIManager>.instance;
		// Only the one screen recorded in curPanel is hidden; other panels opened by ShowPanel
		// stay open.
		uiManager.HidePanel(uiManager.curPanel);
		uiManager.curPanel = panel;
		// Screens are shown without the dark background and without the scale tween.
		return uiManager.ShowPanel(panel, false, false);
	}
}
