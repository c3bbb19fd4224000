/*
 * At start, it runs Platform's setup calls and sets the tutorial flag while tutorial steps have
 * not reached End. It then switches the UI to the intro state.
 */
using UnityEngine;

public class GameStart : MonoBehaviour
{
	void Start()
	{
		Platform platform = Singleton<Platform>.instance;
		platform.InitializeSms();
		platform.getPrice();
		platform.getAdRule();
		platform.getAdPositionId();
		platform.tutorial = Tutorial_Equipment.GetTutorialStepType() != Tutorial_Equipment.TutorialStepTypes.End;

		Immortal<UIStateManager>.instance.ChangeState(UIStateManager.UI_STATE.STATE_INTRO);
	}
}
