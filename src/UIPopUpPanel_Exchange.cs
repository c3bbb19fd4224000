using UnityEngine;
using DRARITECGLOBAL_COMMON;

/// <summary>
/// Ad-point exchange for mandu (type 1) or money (type 2): exchange spends cost points through the
/// host, which refuses when the points are short; get shows an advert.
/// </summary>
public class UIPopUpPanel_Exchange : UIPanelBase
{
	public UIButton Exchange_Button;
	public UIButton Get_Button;
	public UIButton Close_Button;

	public UILabel Title_Label;
	public UILabel Points_Label;
	public UILabel Explanation_Label;

	UIEventListener.VoidDelegate ExchangeEvent;
	UIEventListener.VoidDelegate GetEvent;
	UIEventListener.VoidDelegate CloseEvent;

	public override void Awake_Init()
	{
		base.Awake_Init();
		UIEventListener.Get(Exchange_Button.gameObject).onClick = ExchangeClickEvent;
		UIEventListener.Get(Get_Button.gameObject).onClick = GetClickEvent;
		UIEventListener.Get(Close_Button.gameObject).onClick = CloseClickEvent;
	}

	public void SetData(UIEventListener.VoidDelegate _ExchangeEvent, UIEventListener.VoidDelegate _GetEvent, UIEventListener.VoidDelegate _CloseEvent, int points, int cost, int type)
	{
		ExchangeEvent = _ExchangeEvent;
		GetEvent = _GetEvent;
		CloseEvent = _CloseEvent;

		// The amounts UILobbyInfo and UIStageSelectPanel give for an exchange.
		string goods = type == 1 ? "50个包子" : Common.MONEY_LEFT + "金币";
		Title_Label.text = type == 1 ? "兑换包子" : "兑换金币";
		Points_Label.text = "当前积分：" + points;
		Explanation_Label.text = "消耗" + cost + "积分兑换" + goods;
	}

	void ExchangeClickEvent(GameObject go)
	{
		if (ExchangeEvent != null)
		{
			ExchangeEvent(go);
		}
		AnimationEndSuccess();
	}

	void GetClickEvent(GameObject go)
	{
		if (GetEvent != null)
		{
			GetEvent(go);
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
