/*
 * Skill detail popup. Awake_Init registers the panel with UITutorialStates, and Init fills its
 * sprite, name and info labels from DataManager.GetSkillInfo. Closing starts ClearSkillPanel,
 * which asks UIManager to clear the panel asynchronously, waits for that, hides it and frees
 * memory.
 */
using UnityEngine;
using System.Collections;

public class UISkillInfoPanel : UIPanelBase {
    [SerializeField]
    public UILabel m_SkillName;

    [SerializeField]
    public UILabel[] m_SkillInfo;

    [SerializeField]
    public UISprite m_SkillSprite;

    [SerializeField]
    public GameObject m_CloseButton;
	
	public override void Awake_Init ()
	{
		base.Awake_Init();
        UITutorialStates.lobbySkillInfoPanel = this;
	}
	
	public override void Init () {
		base.Init();

        UIEventListener.SetOnClickEvent(m_CloseButton, CloseEvent);

        DRARITECGLOBAL_COMMON.SkillInfo info = Singleton<DataManager>.instance.GetSkillInfo().Value;

        m_SkillSprite.spriteName = info.SpriteName;
        // Resizes the sprite to its native pixel size after the sprite name changes.
        m_SkillSprite.MakePixelPerfect();
        m_SkillName.text = info.SkillName;
        int skillinfocount = m_SkillInfo.Length;

        // InfoText is read with the label index, so it needs at least as many entries as
        // m_SkillInfo has labels.
        for(int i = 0; i < skillinfocount; i++)
        {
            m_SkillInfo[i].text = info.InfoText[i];
        }

	}

    /// <summary>
    /// Empty override, so only the close button closes this panel.
    /// </summary>
    protected override void PopupClose(GameObject go) {
    }

    void CloseEvent(GameObject go) {
        // StartCoroutine runs up to the first yield right away, so ClearPanel is requested before
        // Destroy is issued.
        StartCoroutine("ClearSkillPanel");
        Destroy(this.gameObject);
    }

    IEnumerator ClearSkillPanel()
    {
        Immortal<UIManager>.instance.ClearPanel(gameObject, UI_PANEL.SKILLINFO_PANEL, false);

        // Polls once per frame until UIManager reports the asynchronous clear as done.
        while(Immortal<UIManager>.instance.GETAsyncClearPanelState == false)
        {
            yield return null;
        }
        Immortal<UIManager>.instance.HidePanel(UI_PANEL.SKILLINFO_PANEL);
        System.GC.Collect();
        Resources.UnloadUnusedAssets();
    }
	
}
