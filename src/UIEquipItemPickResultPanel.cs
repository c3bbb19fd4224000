/*
 * Plays the reveal of one drawn equipment item: a shaking closed box, an opening light, then the
 * item's icon, name, texts and grade sprites, with an extra level-up sequence when the item
 * arrives above level 1. Init wires the buttons and runs SetInfo, which schedules the box opening
 * by Invoke. m_isQuality, set by the pick panel through SendMessage, is read only in ChangeView,
 * which picks the item. Later steps run from background clicks and tween finish handlers, and
 * several are public so they can be driven from outside. Repick refreshes the lobby and destroys
 * this panel; close also clears it and closes the pick panel through its command.
 */
using UnityEngine;
using DRARITECGLOBAL_COMMON;

public class UIEquipItemPickResultPanel : UIPanelBase {
	
	public UISprite m_BGSprite;
	public GameObject m_ThreeLight;
	public UISprite m_BoxSprite;
	public TweenScale m_LightObject;
	private TweenColor m_LightColor;
	public GameObject m_AnimationObject;
	public GameObject m_Animation2Object;
	public GameObject m_LevelUpObject ;
	public GameObject m_InfoObject;
	public UISprite m_EquipIcon;
	public UISprite m_EquipIcon2;
	public UISprite m_InfoEquipLv;
	public UISprite[] m_GradeTexts;
	public UILabel m_ItemName;
	public UILabel m_ItemExplanation1;
	public UILabel m_ItemExplanation2;
	public GameObject m_RepickButton;
	public GameObject m_CloseButton;
	public UIEquipInfoNextInfo m_NextInfo;
	private EquipItemInfo m_ItemInfo;

	public UISprite m_LevelUpBaseIcon;
	public UISprite m_LevelUpAddIcon;
	public GameObject m_BlueSprite;
	public GameObject m_CircleEffect;
	public GameObject m_LevelUPText;
	public UISprite m_UpAniLvSprite;
	private bool m_isQuality;

	/// <summary>
	/// Seconds between shake steps and total shake time; the box opens 0.1 s after the shake stops.
	/// </summary>
	public float m_fShakeIntervalTime = 0.1f;
	public float m_fShakeFullTime = 3f;
	
	/// <summary>
	/// Private but reached by name through SendMessage from the pick panel, so its name and single
	/// bool parameter must stay as they are.
	/// </summary>
	private void setQuality(bool isQuality)
	{
		m_isQuality = isQuality;
	}

	public override void Init ()
	{
		base.Init ();

		UITutorialStates.lobbyArmorResultPanel = this;
		
		UIEventListener.SetOnClickEvent(m_CloseButton, CloseEvent);
		UIEventListener.SetOnClickEvent(m_RepickButton , RepickEvent);
		m_LightColor = m_LightObject.GetComponent<TweenColor>();
		SetInfo();
		Immortal<AudioManager>.instance.PlaySound("TakeCardSoundEffects", false);
	}
	
	protected override void PopupClose(GameObject go)
	{
	  
	}
	
	public void SetInfo()
	{
		// A new RollingShake is added on each SetInfo call; AllStopShake is invoked on it after
		// m_fShakeFullTime, and the box opens 0.1 s later, at 3.1 s with the defaults.
		RollingShake mShake = m_BoxSprite.gameObject.AddComponent<RollingShake>();
		mShake.revertShakeScaling = 0.3f;
		mShake.isRevertBasePos = true;
		mShake.SETShakeDelay = m_fShakeIntervalTime;
		mShake.StartShake(mShake, true);
		mShake.Invoke("AllStopShake", m_fShakeFullTime);
		Invoke("ScaleAnimtaionStart" , m_fShakeFullTime + 0.1f);
	}
	
	private void ScaleAnimtaionStart()
	{
		// Swaps "close" for "open" in the sprite name, so every closed box sprite needs an open
		// counterpart in the atlas.
		m_BoxSprite.spriteName = m_BoxSprite.spriteName.Replace("close", "open");
		NGUIHelper.ResetUITween(m_LightObject, true, false, 0);
	}
	
	public void ChangeView()
	{
		m_Animation2Object.SetActive(true);
		// Until the tutorial is fully cleared the item is a fixed one from GetAddEquipItem;
		// afterwards a gacha roll with 14000001, or 14000003 for a quality draw.
		if(Singleton<DataManager>.instance.GetIntData(TutorialKey.TutorialAllClear) == 0){
			m_ItemInfo = Singleton<DataManager>.instance.GetAddEquipItem(5000006);
		}
		else{
			m_ItemInfo = Singleton<DataManager>.instance.EquipGachaResult(14000001 + (m_isQuality ? 2 : 0));
		}
		// One icon serves the result view and both level-up icons.
		m_EquipIcon.spriteName
		= m_EquipIcon2.spriteName
		= m_LevelUpAddIcon.spriteName
		= m_LevelUpBaseIcon.spriteName
			= m_ItemInfo.iconName;
		m_ItemName.text = m_ItemInfo.ViewName;
		m_NextInfo.EquipInit(21, m_ItemInfo);
		// miValue[19] and [20] are text ids whose placeholders are filled from the item's
		// reference string lists; the bracketed hex prefix is an NGUI colour tag.
		m_ItemExplanation1.text = string.Format("[8b7861]{0}" , NGUIHelper.StringListFormat(Singleton<DataManager>.instance.GetText(m_ItemInfo.miValue[19]) , m_ItemInfo.GetStringList(EquipItemInfo.EquipItemReferenceDictionary.ReferenceText2)));
		m_ItemExplanation2.text = string.Format("[8b7861]{0}" , NGUIHelper.StringListFormat(Singleton<DataManager>.instance.GetText(m_ItemInfo.miValue[20]) , m_ItemInfo.GetStringList(EquipItemInfo.EquipItemReferenceDictionary.ReferenceText3)));
		for(int i = 0 , m_GradeTextsCount = m_GradeTexts.Length ; i < m_GradeTextsCount ; i++){
			// Example: grade "S" with three sprites gives grade_s1, grade_s2, grade_s3.
			m_GradeTexts[i].spriteName = string.Format("grade_{0}{1}" , m_ItemInfo.Grade.ToLower() , i + 1);
		}
		// Clicks on the box's sibling named BG then lead to WaitShowInfo; without that child no
		// click is wired.
		Transform BGTrans = m_BoxSprite.transform.parent.FindChild("BG");
		if(BGTrans)
			UIEventListener.SetOnClickEvent(BGTrans.gameObject, WaitShowInfo);
	}
	void WaitShowInfo (GameObject go)
	{
		// Level 1 goes straight to ShowInfo; a higher level first shows the level-up view with the
		// previous level, for example lvimg_2 for level 3, and hides the box and lights.
		int EquipLevel = m_ItemInfo.miValue[13];
		if(EquipLevel == 1)
		{
			ShowInfo();
		}
		else
		{
			m_UpAniLvSprite.spriteName = string.Format("lvimg_{0}",EquipLevel - 1);
			m_LevelUpObject.SetActive(true);
			m_BGSprite.spriteName = "gacha_bg";
			m_Animation2Object.SetActive(false);
			m_ThreeLight.SetActive(false);
			m_BoxSprite.gameObject.SetActive(false);
		}
	}
	public void ShowInfo()
	{
		
		// Runs twice: the first call, with no finish handler yet, registers itself and fades the
		// light over 0.5 s; the call from that handler resets the tween, shows the info and
		// advances the tutorial. The handler is never removed, so any later call goes straight to
		// the second branch.
		if(m_LightColor.onFinished.Count == 0){
			m_LightColor.onFinished.Add(new EventDelegate(ShowInfo));
			NGUIHelper.SetTweenColor(m_LightColor, Color.clear, Color.black, 0.5f);
		}
		else{
			NGUIHelper.ResetUITween(m_LightColor, false, true, 0);
			EndInfo(null);
			Immortal<UITutorialStateManager>.instance.ActionEvent(UITutorialStateManager.UI_TUTORIAL_ACTION.ACTION_NEXT);
		}
	}
	private void EndInfo (GameObject go)
	{
		m_InfoEquipLv.spriteName = string.Format("lvimg_{0}" , EquipItemManager.GetEquipLevel(m_ItemInfo));
		m_AnimationObject.SetActive(false);
		m_Animation2Object.SetActive(false);
		m_LevelUpObject.SetActive(false);
		m_InfoObject.SetActive(true);
	}

	public void AddItemSpriteActive ()
	{
		m_LevelUpAddIcon.gameObject.SetActive(true);
	}
	public void SetAddItemScaleTween()
	{
		TweenScale AddItemTween = m_LevelUpAddIcon.GetComponent<TweenScale>();
		// Scales the add icon from its current scale to zero; the finish list is cleared first so
		// that only ActiveBlueSprite follows.
		NGUIHelper.SetTweenScale(AddItemTween,AddItemTween.value,Vector3.zero,0);
		AddItemTween.onFinished.Clear();
		AddItemTween.onFinished.Add(new EventDelegate(ActiveBlueSprite));
	}
	public void ActiveBlueSprite()
	{
		m_BlueSprite.SetActive(true);
		m_CircleEffect.SetActive(true);
		// Switches the level sprite to the item's current level, after the previous level shown by
		// WaitShowInfo.
		m_UpAniLvSprite.spriteName = string.Format("lvimg_{0}" , EquipItemManager.GetEquipLevel(m_ItemInfo));
	}
	public void TweenPositionToCenter ()
	{
		m_CircleEffect.SetActive(false);
		TweenPosition LevelUPTween = m_LevelUpBaseIcon.GetComponent<TweenPosition>();
		NGUIHelper.ResetUITween(LevelUPTween, true, true, 0);
		TweenScale LevelUpTweenScale = m_LevelUpBaseIcon.GetComponent<TweenScale>();
		// A TweenScale is added if missing, then grows the icon to twice its size over 0.5 s while
		// the position tween replays; LastLevelUPAnimationPlay runs when the position tween
		// finishes.
		if(LevelUpTweenScale == null)
			LevelUpTweenScale = m_LevelUpBaseIcon.gameObject.AddComponent<TweenScale>();
		NGUIHelper.SetTweenScale(LevelUpTweenScale,LevelUpTweenScale.gameObject.transform.localScale,Vector3.one * 2,0.5f);
		LevelUPTween.onFinished.Add(new EventDelegate(LastLevelUPAnimationPlay));
	}
	public void LastLevelUPAnimationPlay()
	{
		m_LightObject.gameObject.SetActive(true);
		m_LevelUPText.SetActive(true);
		// After the level-up, clicks on BlurTexture lead to EndInfo, and the collider of
		// m_BGSprite is turned off.
		Transform BGTrans = transform.FindChild("BlurTexture");
		if(BGTrans)
			UIEventListener.SetOnClickEvent(BGTrans.gameObject, EndInfo);
		m_BGSprite.collider.enabled = false;
	}
	private void RepickEvent(GameObject go)
	{
		// Refreshes the lobby through its registered command before destroying this panel.
		Singleton<CommandManager>.instance.Excute(UILobbyPanel.LobbyPanelUpdate);
		Destroy(gameObject);
	}
	
	private void CloseEvent(GameObject go)
	{
		// Order: clear this panel, refresh the lobby and destroy, then close the pick panel
		// through its command.
		Immortal<UIManager>.instance.ClearPanel(gameObject, UI_PANEL.EQUOPPICKRESULT_PANEL, true);

		RepickEvent(go);
		
		Singleton<CommandManager>.instance.Excute(UIEquipItemPickPanel.CloseCommand);
	}
}
