using UnityEngine;

/// <summary>
/// Stage select's background: one picture per chapter.
/// </summary>
public class StageSelectBGController : MonoBehaviour
{
	public UISprite m_BGSprite;

	public void SelectBG(int chapter, int stage)
	{
		m_BGSprite.spriteName = string.Format("StageBG_{0}", chapter);
	}
}
