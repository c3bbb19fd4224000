/*
 * Popup for buying one of two characters. SetData stores the confirm callback and the chosen type,
 * then shows the matching panel with the discounted price and a title from Platform. Any other
 * type closes the popup at once. Confirming runs the callback, then plays the end animation.
 */
using UnityEngine;
using DRARITECGLOBAL_COMMON;

public class UIPopUpPanel_BuyCharacter : UIPanelBase
{
	
	public UILabel Money_Label;
	public UILabel Explanation_Label;
    public UILabel Title_Label;

	public GameObject guanyu_panel;
	public GameObject zhangfei_panel;
	


	public UIButton ok_button;
	public UIButton close_button;

	private PlayerCharacterType SelectCharacterType;

	UIEventListener.VoidDelegate OkEvent;

	public bool hide_color = true;

	public override void Awake_Init()
	{
		base.Awake_Init();

	    // The same colour rule as the other purchase popups: dark when show_price is true, red
	    // otherwise.
	    hide_color = Singleton<Platform>.instance.show_price;
        if (hide_color)
        {
        Explanation_Label.color = new Color32(0x4c, 0x43, 0x37, 0xff);
        }
        else
        {
            Explanation_Label.color = new Color32(201, 0, 0, 255);
        }

		if (ok_button) 
		{
			UIEventListener.Get(ok_button.gameObject).onClick = OkClickEvent;
		}
		if (close_button) 
		{
			UIEventListener.Get(close_button.gameObject).onClick = CloseClickEvent;
		}
	}
	

     
    public void SetData(UIEventListener.VoidDelegate _OkEvent, PlayerCharacterType _SelectCharacterType)
	{

		SelectCharacterType = _SelectCharacterType;
		OkEvent = _OkEvent;
        // kuwan uses guanyu_panel and price_guanyu_discount; jangbi uses zhangfei_panel and
        // price_zhangfei_discount.
        if (_SelectCharacterType == PlayerCharacterType.kuwan)
        {

            guanyu_panel.SetActive(true);

            Money_Label.text = Singleton<Platform>.instance.price_guanyu_discount+"";
            zhangfei_panel.SetActive(false);
            Explanation_Label.text = "信息费" + Singleton<Platform>.instance.price_guanyu_discount  + "元.收费成功后运营商会发送短信到您的收件箱";
            Title_Label.text = "武圣降临";
        }
        else if (_SelectCharacterType == PlayerCharacterType.jangbi)
        {
            guanyu_panel.SetActive(false);

            zhangfei_panel.SetActive(true);
            Explanation_Label.text = "信息费" + Singleton<Platform>.instance.price_zhangfei_discount + "元.收费成功后运营商会发送短信到您的收件箱";
            Title_Label.text = "燕人张飞来也";
        }
        else 
        {
            // An unmatched type ends the popup immediately and leaves the stored callback unused.
            AnimationEndSuccess();
        }
	}
	void OkClickEvent(GameObject go)
	{
		// There is no null check, so SetData must have supplied a callback before OK is pressed.
		// The callback receives null rather than the button.
		OkEvent(null);
		AnimationEndSuccess();
	}
	void CloseClickEvent(GameObject go)
	{
        AnimationEndSuccess();
	}
}
