/*
 * Shows four draw buttons, armor and card each in a normal and a quality variant, and lets a held
 * ticket or gems pay for a draw that opens a result panel. Awake_Init wires the buttons, reads
 * ticket counts through UpdateTicketInfo and registers a close command that OnDestroy removes, so
 * the result panel can close this panel through the CommandManager. PickEvent turns the pressed
 * button's name into one index shared by the parallel arrays m_TickeyKeys, m_useJewel,
 * m_isTickets, m_TicketObjects and m_CountLabels, then refreshes the counts. Closing runs a
 * coroutine that waits for the asynchronous clear before hiding the panel.
 */
using System.Collections;
using UnityEngine;
using DRARITECGLOBAL_COMMON;
using System.Collections.Generic;

public class UIEquipItemPickPanel : UIPanelBase
{
	/// <summary>
	/// Key under which Awake_Init registers the close command; the result panel executes it to
	/// close this panel.
	/// </summary>
	public static readonly string CloseCommand = "UIEquipItemPickPanel_CloseCommand";

	public GameObject[] m_TicketObjects;
	public GameObject[] m_PickButtons;
	public GameObject m_CloseButton;
	public UILabel[] m_CountLabels;
	private bool[] m_isTickets;
	/// <summary>
	/// Gem cost per draw kind, in the same order as m_TickeyKeys, so index = (card ? 2 : 0) +
	/// (quality ? 1 : 0); the four UI arrays need at least four entries in this order.
	/// </summary>
	private int[] m_useJewel = new int[]{ 5 , 30 , 5 , 30 };
	private string[] m_TickeyKeys = new string[] {
		DataKey.ArmorTicketN ,
		DataKey.ArmorTicketS ,
		DataKey.CardTicketN ,
		DataKey.CardTicketS
	};

	public override void Awake_Init()
	{
		UITutorialStates.lobbyGachaPanel = this;

		baseBgAlpha = 1f;
		
		base.Awake_Init ();

		UIEventListener.setButtonFunction(m_PickButtons, PickEvent);
		UIEventListener.SetOnClickEvent(m_CloseButton, CloseEvent);

		UpdateTicketInfo ();
		
		Singleton<CommandManager>.instance.Add(CloseCommand, new UIEquipItemPickPanelCloseCommand(this));
	}

	protected override void PopupClose(GameObject go)
	{
	  
	}

	public override void OnDestroy ()
	{
		Singleton<CommandManager>.instance.Remove(CloseCommand);
		
		base.OnDestroy ();
	}

	private void UpdateTicketInfo()
	{
		DataManager mData = Singleton<DataManager>.instance;
		int ticketKindCount = m_TickeyKeys.Length;
		// Records per kind whether a ticket is held; a draw spends that ticket before any gems.
		if(m_isTickets == null){
			m_isTickets = new bool[ticketKindCount];
		}
		for(int i = 0; i < ticketKindCount; i++){
			int ticketsCount = mData.GetIntData(m_TickeyKeys[i]);
			m_isTickets[i] = ticketsCount > 0;
			m_TicketObjects[i].SetActive(ticketsCount > 0);
			// The label shows the ticket count when any are held, otherwise the gem price; for
			// example, zero ArmorTicketS shows 30.
			m_CountLabels[i].text = (ticketsCount>0)? ticketsCount.ToString() : m_useJewel[i].ToString();
		}
	}

	private void PickEvent(GameObject go)
	{
		// In the tutorial, buttons 0 and 2 and their count labels are re-parented under this panel
		// and toggled off and on, and the tutorial panel is hidden.
		if(Immortal<InGamePlayManager>.instance.GETIsTutorial){
			NGUITools.ParentAddChild(gameObject, m_PickButtons[0]);
			m_PickButtons[0].SetActive(false);
			m_PickButtons[0].SetActive(true);
			
			NGUITools.ParentAddChild(gameObject, m_PickButtons[2]);
			m_PickButtons[2].SetActive(false);
			m_PickButtons[2].SetActive(true);
			NGUITools.ParentAddChild(gameObject, m_CountLabels[0].gameObject);
			m_CountLabels[0].gameObject.SetActive(false);
			m_CountLabels[0].gameObject.SetActive(true);
			NGUITools.ParentAddChild(gameObject, m_CountLabels[2].gameObject);
			m_CountLabels[2].gameObject.SetActive(false);
			m_CountLabels[2].gameObject.SetActive(true);
			
			Immortal<UIManager>.instance.GetPanel(UI_PANEL.TUTORIAL_PANEL).gameObject.SetActive(false);
		}

		string goName = go.name;

		bool isCard = goName.Contains("Card");
		bool isQuality = goName.Contains("Quality");

		UI_PANEL tPanel = isCard ? UI_PANEL.EQUIPPICKRESULT_A_PANEL : UI_PANEL.EQUIPPICKRESULT_B_PANEL;
		// Example: a button whose name contains both "Card" and "Quality" gives 2 + 1 = 3,
		// CardTicketS at 30 gems; a name with neither gives 0, ArmorTicketN at 5.
		int tickKeyIndex = (isCard ? 2 : 0) + (isQuality ? 1 : 0);

		if(Immortal<InGamePlayManager>.instance.GETIsTutorial){
			// Tutorial draws need a ticket: with none, the labels refresh and nothing opens; with
			// one, the result opens and the count is set to 0 rather than decremented.
			if(Singleton<DataManager>.instance.GetIntData(m_TickeyKeys[tickKeyIndex]) == 0){
				UpdateTicketInfo();
				return;
			}
			
			UIPanelBase mEquipPanel = Immortal<UIManager>.instance.ShowPanel(tPanel, false);
			if(mEquipPanel){
				mEquipPanel.SendMessage("setQuality", isQuality , SendMessageOptions.DontRequireReceiver);
			}

			Singleton<DataManager>.instance.SaveData(m_TickeyKeys[tickKeyIndex], 0);
		}
		else{
			// A held ticket is spent; otherwise the gems are, when there are enough. Either opens
			// the result panel.
			if(m_isTickets[tickKeyIndex]){
				Singleton<DataManager>.instance.AddIntData(m_TickeyKeys[tickKeyIndex] , -1);
			}
			// m_isTickets holds the counts read at the last UpdateTicketInfo, so the refresh at
			// the end of every path keeps it current for the next press.
			if(m_isTickets[tickKeyIndex] || Singleton<PlayerAccountManager>.instance.isEnoughJewel(m_useJewel[tickKeyIndex])){
				UIPanelBase mEquipPanel = Immortal<UIManager>.instance.ShowPanel(tPanel, false);
				if(mEquipPanel){
					mEquipPanel.SendMessage("setQuality", isQuality , SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		
		UpdateTicketInfo();
	}
	
	private void CloseEvent(GameObject go)
	{
		StartCoroutine("ClearPickPanel");
	}

	private IEnumerator ClearPickPanel()
	{
		baseBgAlpha = 0.6f;
		
		// Hiding waits until GETAsyncClearPanelState turns true; after that, garbage is collected
		// and unused assets unloaded.
		Immortal<UIManager>.instance.ClearPanel(gameObject, UI_PANEL.EQUIPPICK_PANEL, true);

		while(!Immortal<UIManager>.instance.GETAsyncClearPanelState){
			yield return null;
		}

		Immortal<UIManager>.instance.HidePanel(UI_PANEL.EQUIPPICK_PANEL);
		System.GC.Collect();
		Resources.UnloadUnusedAssets();

	}
}
