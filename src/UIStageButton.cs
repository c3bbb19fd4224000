using UnityEngine;
using DRARITECGLOBAL_COMMON;

/// <summary>
/// A stage on a stage bar. Only one button is selected at a time: the last one tapped.
/// </summary>
public class UIStageButton : MonoBehaviour
{
	private static UIStageButton m_Selected;

	private UIStageBar m_Bar;
	private int m_Chapter;
	private int m_Stage;

	public bool Select
	{
		get { return m_Selected == this; }
	}

	public void SetStage(UIStageBar bar, int chapter, int stage)
	{
		m_Bar = bar;
		m_Chapter = chapter;
		m_Stage = stage;
	}

	void OnClick()
	{
		m_Selected = this;

		DataManager _db = Singleton<DataManager>.instance;
		_db.Chapter = m_Chapter;
		_db.Stage = m_Stage;

		m_Bar.OnSelect(gameObject);
	}

	/// <summary>
	/// A paid unlock opens the chapter up to this stage as if it were cleared, and selects it.
	/// </summary>
	public void PayResult(bool result)
	{
		if (result)
		{
			DataManager _db = Singleton<DataManager>.instance;
			int stage = m_Chapter * Common.ChapterDivision + m_Stage;
			if (_db.GetIntData(DataKey.ClearStage) < stage)
			{
				_db.SaveData(DataKey.ClearStage, stage);
			}
			OnClick();
		}
		else
		{
			Debug.Log("pay fail");
		}
	}
}
