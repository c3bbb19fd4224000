/*
 * Owns the UI. ShowPanel instantiates a panel prefab, found by name in m_PanelNames, under a
 * lazily made UICamera object and records it per UI_PANEL, with an optional dark background and
 * scale-in; HidePanel and GetPanel use that record. Update counts Mandu_Time down once per second
 * and grants one mandu every 300 seconds, refreshing the lobby. ClearPanel records a panel and
 * fades its BG in a coroutine, and GETAsyncClearPanelState stays false until that fade ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DRARITECGLOBAL_COMMON;

public class UIManager : Immortal<UIManager>
{
	private const int ManduChargeSeconds = 300;

	/// <summary>
	/// Several keys share one prefab, such as BUYCOINS and BUYMANDU, and the three pick-result
	/// panels.
	/// </summary>
	private static readonly Dictionary<UI_PANEL, string> m_PanelNames = new Dictionary<UI_PANEL, string>()
	{
		{ UI_PANEL.INTRO_PANEL, "UIIntroPanel" },
		{ UI_PANEL.CHARACTERSELECT_PANEL, "UICharacterSelectPanel" },
		{ UI_PANEL.CARTOON_PANEL, "UICartoonPanel" },
		{ UI_PANEL.Lobby_PANEL, "UILobbyPanel" },
		{ UI_PANEL.STAGESELECT_PANEL, "UIStageSelectPanel" },
		{ UI_PANEL.LOADING_PANEL, "UIAsyncLoadingPanel" },
		{ UI_PANEL.MAINGAME_PANEL, "UIMainGamePanel" },
		{ UI_PANEL.POPUP_PANEL, "UIPopUpPanel" },
		{ UI_PANEL.MINIPOPUP_PANEL, "UIMinipopupPanel" },
		{ UI_PANEL.PAY_SHADE, "UIPanel_PayShade" },
		{ UI_PANEL.OPTION_PANEL, "UIOptionPanel" },
		{ UI_PANEL.SKILLINFO_PANEL, "UISkillInfoPanel" },
		{ UI_PANEL.TUTORIAL_PANEL, "UITutorialPanel" },
		{ UI_PANEL.BUYCOINS_PANEL, "UIPopUpPanel_BuyCoins" },
		{ UI_PANEL.BUYMANDU_PANEL, "UIPopUpPanel_BuyCoins" },
		{ UI_PANEL.BUYEQUIP_PANEL, "UIPopUpPanel_BuyEquips" },
		{ UI_PANEL.BUY3EQUIPS_PANEL, "UIPopUpPanel_Buy3Equips" },
		{ UI_PANEL.BUYCHARACTER_PANEL, "UIPopUpPanel_BuyCharacter" },
		{ UI_PANEL.EXCHANGESHOP_PANEL, "UIPopUpPanel_Exchange" },
		{ UI_PANEL.DIESTOP_PANEL, "UIPopUpPanel_DieStop" },
		{ UI_PANEL.CHARACTERSHOP_PANEL, "UIBuyCharacterPanel" },
		{ UI_PANEL.CHARACTERINFO_PANEL, "UICharacterInfoPanel" },
		{ UI_PANEL.CHARACTERLEVELUP_PANEL, "UICharacterLevelUpPanel" },
		{ UI_PANEL.EQUIPINFO_PANEL, "UIEquipInfoPanel" },
		{ UI_PANEL.CARDINFO_PANEL, "UICardInfoPanel" },
		{ UI_PANEL.EQUIPPICK_PANEL, "UIEquipItemPickPanel" },
		{ UI_PANEL.EQUIPPICKRESULT_A_PANEL, "UIEquipItemPickResultPanel" },
		{ UI_PANEL.EQUIPPICKRESULT_B_PANEL, "UIEquipItemPickResultPanel" },
		{ UI_PANEL.EQUOPPICKRESULT_PANEL, "UIEquipItemPickResultPanel" },
	};

	public UI_PANEL curPanel;
	/// <summary>
	/// Seconds left until the next mandu; counts down from 300.
	/// </summary>
	public int Mandu_Time = ManduChargeSeconds;

	private Dictionary<UI_PANEL, GameObject> m_Panels = new Dictionary<UI_PANEL, GameObject>();
	private GameObject m_UICamera;
	private bool m_isAsyncClearPanel;
	/// <summary>
	/// Fraction of a second carried over between frames.
	/// </summary>
	private float m_fManduSecond;

	public bool GETAsyncClearPanelState
	{
		get { return m_isAsyncClearPanel; }
	}

	/// <summary>
	/// The first read builds a UIRoot that is kept across scene loads, with a UICamera child; every
	/// panel is parented to that child.
	/// </summary>
	private GameObject UICamera
	{
		get
		{
			if (m_UICamera == null)
			{
				GameObject root = new GameObject("UIRoot");
				DontDestroyOnLoad(root);
				m_UICamera = new GameObject("UICamera");
				m_UICamera.transform.parent = root.transform;
			}
			return m_UICamera;
		}
	}

	void Update()
	{
		m_fManduSecond += Time.deltaTime;
		// The loop handles long frames: 2.5 s of delta gives two ticks and keeps 0.5 s.
		while (m_fManduSecond >= 1.0f)
		{
			m_fManduSecond -= 1.0f;
			Mandu_Time--;
			// At 0 the timer restarts at 300 and one mandu is added.
			if (Mandu_Time <= 0)
			{
				Mandu_Time = ManduChargeSeconds;
				Singleton<DataManager>.instance.AddIntData(DataKey.Mandu, 1);
				Singleton<CommandManager>.instance.Excute(UILobbyPanel.LobbyPanelUpdate);
			}
		}
	}

	public UIPanelBase ShowPanel(UI_PANEL panel, bool isBG = true, bool isTween = true)
	{
		ResourceManager resourceManager = Immortal<ResourceManager>.instance;
		// A panel without an entry in m_PanelNames throws KeyNotFoundException here.
		GameObject go = resourceManager.LoadPrefap(resourceManager.ResourcesLoad(NGUIResourcesPath.NGUIPanelPath + m_PanelNames[panel]), UICamera);
		// HidePanel destroys only the object recorded last for this key.
		m_Panels[panel] = go;

		UIPanelBase panelBase = go.GetComponent<UIPanelBase>();
		if (isBG && panelBase != null)
		{
			panelBase.SetBG(panelBase.baseBgAlpha, -1);
		}

		Transform tweenRoot = go.transform.Find("TweenScaleRoot");
		if (isTween && tweenRoot != null && tweenRoot.GetComponent<TweenScale>() != null)
		{
			// Scales the TweenScaleRoot from half size to full size over 0.2 seconds.
			NGUIHelper.SetTweenScale(tweenRoot.GetComponent<TweenScale>(), Vector3.one * 0.5f, Vector3.one, 0.2f);
		}
		return panelBase;
	}

	public void HidePanel(UI_PANEL panel)
	{
		GameObject go;
		if (m_Panels.TryGetValue(panel, out go))
		{
			// An unknown key does nothing; an entry whose object is already gone is still removed.
			m_Panels.Remove(panel);
			if (go != null)
			{
				Destroy(go);
			}
		}
	}

	public GameObject GetPanel(UI_PANEL panel)
	{
		GameObject go;
		m_Panels.TryGetValue(panel, out go);
		return go;
	}

	public void ClearPanel(GameObject go, UI_PANEL panel, bool isFade)
	{
		// Stays false until AsyncClearPanel finishes.
		m_isAsyncClearPanel = false;
		m_Panels[panel] = go;
		UIPanelBase panelBase = go.GetComponent<UIPanelBase>();
		Transform bg = go.transform.Find("BG");
		UISprite bgSprite = isFade && bg != null ? bg.GetComponent<UISprite>() : null;
		StartCoroutine(AsyncClearPanel(bgSprite, panelBase != null ? panelBase.baseBgAlpha : 0.0f));
	}

	private IEnumerator AsyncClearPanel(UISprite bgSprite, float alpha)
	{
		while (bgSprite != null && alpha > 0.0f)
		{
			// Fades at 3 alpha per second, so the default 0.6 reaches 0 in about 0.2 seconds; a
			// missing BG sprite or a zero alpha skips the loop.
			alpha -= Time.deltaTime * 3.0f;
			bgSprite.alpha = Mathf.Max(alpha, 0.0f);
			yield return null;
		}
		yield return null;
		m_isAsyncClearPanel = true;
	}
}
