/*
 * Small message popup whose text and font size are set by SetText and SetSize. SetText(int) looks
 * the text up by id in DataManager.
 */
using UnityEngine;

public class UIMinipopupPanel : UIPanelBase {

    [SerializeField]
    public UILabel m_Label;
	
	public override void Awake_Init ()
	{
		base.Awake_Init();
        // Clicking the background created by SetBG closes the popup through Exit and
        // AnimationEndSuccess.
        UIEventListener.SetOnClickEvent(SetBG(0.6f, -1), Exit);	
	}
	
    void SetText(int id)
    {
        m_Label.text = Singleton<DataManager>.instance.GetText(id);
    }
    
    void SetText(string text)
    {
       m_Label.text = text;
    }
    
    void SetSize(int size)
    {
       m_Label.fontSize = size;     
    }
    
    void Exit(GameObject go)
    {
        AnimationEndSuccess();
    }
}
