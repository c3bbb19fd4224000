/// <summary>
/// The lobby tutorial's progress: each ACTION_NEXT moves it one step on.
/// </summary>
public class UITutorialStateManager : Immortal<UITutorialStateManager>
{
	public enum UI_TUTORIAL_ACTION
	{
		ACTION_NEXT,
	}

	private int m_Step = 0;

	public void ActionEvent(UI_TUTORIAL_ACTION action)
	{
		if (action == UI_TUTORIAL_ACTION.ACTION_NEXT)
		{
			m_Step++;
		}
	}
}
