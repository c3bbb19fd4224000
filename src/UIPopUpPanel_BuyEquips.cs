/*
 * Item purchase popup: SetData stores three optional click callbacks, writes the price twice into
 * the text, and fills the icon, title and second explanation from the item looked up by equip_id.
 * Each button runs its callback, if one is set, and then closes the popup.
 */
using UnityEngine;
using DRARITECGLOBAL_COMMON;

/// <summary>
/// The top item offer: one item with its gem price, paid by SMS at the same number of yuan.
/// </summary>
public class UIPopUpPanel_BuyEquips : UIPanelBase
{
	public UIButton Left_Button;
	public UIButton Right_Button;
	public UIButton Close_Button;

	public UILabel Money_Label;
	public UILabel Title_Label;
	public UILabel Descript_Label;
	public UISprite Icon_Sprite;

	UIEventListener.VoidDelegate RightEvent;
	UIEventListener.VoidDelegate LeftEvent;
	UIEventListener.VoidDelegate CloseEvent;

	public override void Awake_Init()
	{
		base.Awake_Init();

		// Same colour rule as the other purchase popups: brown-grey with show_price, else red.
		if (Singleton<Platform>.instance.show_price)
		{
			Money_Label.color = new Color32(0x4c, 0x43, 0x37, 0xff);
		}
		else
		{
			Money_Label.color = new Color32(201, 0, 0, 255);
		}

		UIEventListener.Get(Right_Button.gameObject).onClick = RightClickEvent;
		UIEventListener.Get(Left_Button.gameObject).onClick = LeftClickEvent;
		UIEventListener.Get(Close_Button.gameObject).onClick = CloseClickEvent;
	}

	public void SetData(UIEventListener.VoidDelegate _RightEvent, UIEventListener.VoidDelegate _LeftEvent, UIEventListener.VoidDelegate _CloseEvent, int money, int equip_id)
	{
		RightEvent = _RightEvent;
		LeftEvent = _LeftEvent;
		CloseEvent = _CloseEvent;

		// The same money number is shown as gems and as yuan.
		Money_Label.text = "需要钻石" + money + "枚，话费支付充值，信息费" + money + "元.收费成功后运营商会发送短信到您的收件箱";

		// The item is looked up at level 1, so the values shown are those of level 1.
		EquipItemInfo info = Singleton<DataManager>.instance.GetEquipItemInfo(equip_id, 1);
		Icon_Sprite.spriteName = info.iconName;
		Title_Label.text = info.ViewName;
		// Text 20 is filled with ReferenceText3, the same pair that UIEquipItemInfoPanel shows as
		// its second explanation.
		Descript_Label.text = string.Format("[8b7861]{0}", NGUIHelper.StringListFormat(Singleton<DataManager>.instance.GetText(info.miValue[20]), info.GetStringList(EquipItemInfo.EquipItemReferenceDictionary.ReferenceText3)));
	}

	void RightClickEvent(GameObject go)
	{
		if (RightEvent != null)
		{
			// The callback runs before AnimationEndSuccess destroys the popup.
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

	void CloseClickEvent(GameObject go)
	{
		if (CloseEvent != null)
		{
			CloseEvent(go);
		}
		AnimationEndSuccess();
	}
}
