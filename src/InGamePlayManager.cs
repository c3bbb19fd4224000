using UnityEngine;

/// <summary>
/// The battle's state as the game's screens see it: whether this is the tutorial game and which
/// character is playing.
/// </summary>
public class InGamePlayManager : Immortal<InGamePlayManager>
{
	private PCBehavior m_Player;

	/// <summary>
	/// A new player in the tutorial chapter (chapter 0), before the lobby guide has begun.
	/// </summary>
	public bool GETIsTutorial
	{
		get
		{
			return Singleton<Platform>.instance.tutorial && Singleton<DataManager>.instance.Chapter == 0
				&& Tutorial_Equipment.GetTutorialStepType() == Tutorial_Equipment.TutorialStepTypes.None;
		}
	}

	/// <summary>
	/// The character under the PC group, found once per game.
	/// </summary>
	public PCBehavior GetPlayer
	{
		get
		{
			if (m_Player == null)
			{
				m_Player = Singleton<Groups>.instance.GETPCGroup.GetComponentsInChildren<PCBehavior>(true)[0];
			}
			return m_Player;
		}
	}

	/// <summary>
	/// A new game starts running, with no character yet.
	/// </summary>
	public void GameSwitchReset()
	{
		m_Player = null;
		Time.timeScale = 1f;
	}
}
