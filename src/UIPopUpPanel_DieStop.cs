/*
 * Popup shown when play stops. SetData stores the callbacks for back-to-game, level-max and close,
 * and writes both price texts with the gem count and the same yuan amount. For OnlyLevelMax it
 * hides the back-to-game button and label. Every button runs its callback if one is set, then
 * closes the popup.
 */
using UnityEngine;

/// <summary>
/// The offer made when play stops: back to the game, and the character's level raised to the
/// top. OnlyLevelMax shows the level-max offer alone.
/// </summary>
public class UIPopUpPanel_DieStop : UIPanelBase
{
	public enum PopUpType
	{
		None,           // both offers
		OnlyLevelMax,
	}

	public UIButton BackToGame_Button;
	public UIButton LevelMax_Button;
	public UIButton Close_Button;

	public UILabel BackToGame_Label;
	public UILabel LevelMax_Label;

	UIEventListener.VoidDelegate BackToGameEvent;
	UIEventListener.VoidDelegate LevelMaxEvent;
	UIEventListener.VoidDelegate CloseEvent;

	public override void Awake_Init()
	{
		base.Awake_Init();
		UIEventListener.Get(BackToGame_Button.gameObject).onClick = BackToGameClickEvent;
		UIEventListener.Get(LevelMax_Button.gameObject).onClick = LevelMaxClickEvent;
		UIEventListener.Get(Close_Button.gameObject).onClick = CloseClickEvent;
	}

	public void SetData(PopUpType _type, UIEventListener.VoidDelegate _BackToGameEvent, UIEventListener.VoidDelegate _LevelMaxEvent, UIEventListener.VoidDelegate _CloseEvent, int backToGameCount, int backToGamePrice, int levelMaxPrice)
	{
		BackToGameEvent = _BackToGameEvent;
		LevelMaxEvent = _LevelMaxEvent;
		CloseEvent = _CloseEvent;

		// backToGameCount is shown as the remaining uses; e.g. a count of 2 and a price of 5 read
		// as two left at 5 gems or 5 yuan.
		BackToGame_Label.text = "剩余" + backToGameCount + "次，需要钻石" + backToGamePrice + "枚，充值人民币" + backToGamePrice + "元";
		LevelMax_Label.text = "需要钻石" + levelMaxPrice + "枚，充值人民币" + levelMaxPrice + "元";

		// The level-max offer is never hidden here; only the back-to-game parts depend on the
		// type.
		bool showBackToGame = _type != PopUpType.OnlyLevelMax;
		BackToGame_Button.gameObject.SetActive(showBackToGame);
		BackToGame_Label.gameObject.SetActive(showBackToGame);
	}

	void BackToGameClickEvent(GameObject go)
	{
		if (BackToGameEvent != null)
		{
			BackToGameEvent(go);
		}
		AnimationEndSuccess();
	}

	void LevelMaxClickEvent(GameObject go)
	{
		if (LevelMaxEvent != null)
		{
			LevelMaxEvent(go);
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
