using UnityEngine;

/// <summary>
/// One chapter's bar on stage select: a button per stage under "StageButton", each named
/// "{chapter} - {stage}". A tap on a button selects that stage and calls the bar's onSelect.
/// </summary>
public class UIStageBar : MonoBehaviour
{
	private UIEventListener.VoidDelegate m_OnSelect;

	public UIEventListener.VoidDelegate OnSelect
	{
		get { return m_OnSelect; }
	}

	public void SetTutorialChapter(int chapter, int stage, UIEventListener.VoidDelegate onSelect)
	{
		gameObject.name = string.Format("StageBarTutorial{0}", chapter);
		m_OnSelect = onSelect;
		AddStageButton(chapter, stage);
	}

	/// <summary>
	/// One button for each of the chapter's rows in the stage table.
	/// </summary>
	public void SetChapter(int chapter, UIEventListener.VoidDelegate onSelect)
	{
		gameObject.name = string.Format("StageBar{0}", chapter);
		m_OnSelect = onSelect;

		TextAsset table = Resources.Load("Tables/Stage") as TextAsset;
		foreach (string row in table.text.Split('\n'))
		{
			string[] fields = row.Split('|');
			if (fields[0] == chapter.ToString())
			{
				AddStageButton(chapter, int.Parse(fields[1]));
			}
		}
	}

	private void AddStageButton(int chapter, int stage)
	{
		Transform root = transform.Find("StageButton");
		GameObject button = new GameObject(string.Format("{0} - {1}", chapter, stage));
		button.transform.parent = root;
		button.AddComponent<UIStageButton>().SetStage(this, chapter, stage);
	}
}
