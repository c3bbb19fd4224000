/*
 * Popup offering two coin purchases, left and right, each with its own callback, plus a close
 * callback. Awake_Init colours every label from the platform's show_price flag and wires the three
 * buttons. SetData stores the callbacks and writes the price texts. Each button runs its callback
 * if one is set, then plays the end animation.
 */
using UnityEngine;

public class UIPopUpPanel_BuyCoins : UIPanelBase
{
	public UIButton Left_Button;
	public UIButton Right_Button;
	public UIButton Close_Button;

	public UILabel[] Labels;

	UIEventListener.VoidDelegate RightEvent;
	UIEventListener.VoidDelegate LeftEvent;
	UIEventListener.VoidDelegate CloseEvent;

	public bool hide_color = true;

	public override void Awake_Init()
	{
		base.Awake_Init();

	    hide_color = Singleton<Platform>.instance.show_price;
        SetLablesColor(hide_color);

		InGamePlayManager inGamePlayManager = Immortal<InGamePlayManager>.instance;
		
		if (Right_Button) 
		{
			UIEventListener.Get(Right_Button.gameObject).onClick = RightClickEvent;
		}
		if (Left_Button) 
		{
			UIEventListener.Get(Left_Button.gameObject).onClick = LeftClickEvent;
		}
		if (Close_Button) 
		{
			UIEventListener.Get(Close_Button.gameObject).onClick = CloseClickEvent;
		}
		
	}

	

	/// <summary>
	/// Labels needs at least two entries: index 0 is for the left option and index 1 for the right.
	/// Each text shows its amount twice, e.g. right_money 6 puts 6 in both places.
	/// </summary>
	public void SetData(UIEventListener.VoidDelegate _RightEvent, UIEventListener.VoidDelegate _LeftEvnet, UIEventListener.VoidDelegate _CloseEvnet, int right_money, int left_money)
	{
		RightEvent  = _RightEvent;
		LeftEvent   = _LeftEvnet;
		CloseEvent	= _CloseEvnet;
		Labels[1].text = "需要钻石" + right_money + "枚，充值人民币" + right_money +"元";
		Labels[0].text = "需要钻石" + left_money + "枚，充值人民币" + left_money +"元";
	}

	void RightClickEvent(GameObject go)
	{
		if (RightEvent != null) 
		{
			RightEvent(go);
		}
		AnimationEndSuccess();
	}
	void LeftClickEvent(GameObject go)
	{
		if (LeftEvent != null) 
		{
			LeftEvent(go);
		}
		AnimationEndSuccess();
	}
	/// <summary>
	/// Unlike the other purchase popups, closing here also runs a caller-supplied callback.
	/// </summary>
	void CloseClickEvent(GameObject go)
	{
		if (CloseEvent != null) 
		{
			CloseEvent(go);
		}
		AnimationEndSuccess();
	}

    /// <summary>
    /// show true gives the dark colour and false gives red. The loop applies the chosen colour to
    /// every entry in Labels.
    /// </summary>
    void SetLablesColor(bool show)
    {
        Color32 labelColor;
        if(show)
        {             
            labelColor = new Color32(0x4c, 0x43, 0x37, 0xff); 
        }
        else
        {
             labelColor =new Color32(201, 0, 0, 255);
        }
        for (int i = 0; i < Labels.Length; i++)
        {
            Labels[i].color = labelColor;
        }

    }
}
