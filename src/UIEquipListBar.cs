/*
 * One bar of the lobby equipment list. init fills it with an item's icon, name, price and level
 * image, and the lock flag decides whether NoBuy or Button is shown. Buying opens a confirm popup;
 * on accept, gems pay when isEnoughJewel allows, otherwise PluyginNotify and an SMS charge do, or
 * an instant result under pay_debug. A successful PayResult saves level 1 for the item and
 * refreshes the lobby. Equip informs EquipItemManager and the lobby rank, then hides this bar's
 * equip button; a tap on the bar itself opens the info panel.
 */
using UnityEngine;
using DRARITECGLOBAL_COMMON;

/// <summary>
/// One item of the lobby equipment list. A locked item shows NoBuy/Buy; an owned one shows
/// Button/EquipButton (hidden while it is equipped) and Button/Bar, which opens its info.
/// </summary>
public class UIEquipListBar : MonoBehaviour
{
	public GameObject NoBuy;
	public UIButton Buy;
	public GameObject Button;
	public UIButton EquipButton;
	public UIButton Bar;
	public UISprite icon;

	public UILabel m_NameLabel;
	public UILabel m_PriceLabel;
	public UISprite m_LevelSprite;
	public GameObject m_EquippedMark;

	private equipitemType m_Type;
	private EquipItemInfo m_Info;
	private UILobbyRank m_LobbyRank;

	public EquipItemInfo Info
	{
		get { return m_Info; }
	}

	// The gem price; short of gems, the same number of yuan is paid by SMS.
	private int Price
	{
		get { return m_Info.miValue[(int)equipIteminfomation.QualityPrice]; }
	}

	void Awake()
	{
		UIEventListener.SetOnClickEvent(Buy.gameObject, BuyEvent);
		UIEventListener.SetOnClickEvent(EquipButton.gameObject, EquipEvent);
		UIEventListener.SetOnClickEvent(Bar.gameObject, InfoEvent);
	}

	public void init(equipitemType type, EquipItemInfo info, bool isLock, UILobbyRank lobbyRank, bool isEquipped)
	{
		m_Type = type;
		m_Info = info;
		m_LobbyRank = lobbyRank;

		icon.spriteName = info.iconName;
		m_NameLabel.text = info.ViewName;
		m_PriceLabel.text = Price.ToString();
		m_LevelSprite.spriteName = string.Format("lvimg_{0}", EquipItemManager.GetEquipLevel(info));

		// Locked items show only the buy part, and owned items only the equip and info part.
		NoBuy.SetActive(isLock);
		Button.SetActive(!isLock);
		NonEquip(!isEquipped);
	}

	public void NonEquip(bool isNonEquip)
	{
		// true shows the equip button and hides the equipped mark; false does the reverse.
		EquipButton.gameObject.SetActive(isNonEquip);
		m_EquippedMark.SetActive(!isNonEquip);
	}

	void BuyEvent(GameObject go)
	{
		UIPanelBase popup = Immortal<UIManager>.instance.ShowPanel(UI_PANEL.POPUP_PANEL);
		(popup as UIPopUpPanel).SetData(UIPopUpPanel.PopUpType.None, BuyAcceptEvent, null, m_Info.ViewName,
			"需要钻石" + Price + "枚，钻石不足时话费支付" + Price + "元。要购买吗？");
	}

	void BuyAcceptEvent(GameObject go)
	{
		if (Singleton<PlayerAccountManager>.instance.isEnoughJewel(Price))
		{
			PayResult(true);
			return;
		}

		PluyginNotify.instance.payType = PluyginNotify.PAY_TYPE.BUY_EQUIP;
		PluyginNotify.instance.target = this;
		if (Singleton<Platform>.instance.pay_debug)
		{
			PayResult(true);
		}
		else
		{
			// The SMS amount is Price * 100 as text, e.g. Price 6 sends "600".
			Singleton<Platform>.instance.smsPay("购买装备", "购买装备", (Price * 100).ToString(), string.Empty);
		}
	}

	public void PayResult(bool result)
	{
		if (result)
		{
			Singleton<DataManager>.instance.SaveData(string.Format(DataKey.Level, m_Info.name), 1);
			Singleton<CommandManager>.instance.Excute(UILobbyPanel.LobbyPanelUpdate);
		}
		else
		{
			Debug.Log("pay fail");
		}
	}

	void EquipEvent(GameObject go)
	{
		Singleton<EquipItemManager>.instance.EquipItem(m_Type, m_Info);
		m_LobbyRank.SetItem(m_Type, m_Info);
		NonEquip(false);
	}

	void InfoEvent(GameObject go)
	{
		// Treasure items open the card info panel and all others the equip info panel; both are
		// cast to UIEquipItemInfoPanel.
		UI_PANEL panel = m_Type == equipitemType.Treasure ? UI_PANEL.CARDINFO_PANEL : UI_PANEL.EQUIPINFO_PANEL;
		(Immortal<UIManager>.instance.ShowPanel(panel) as UIEquipItemInfoPanel).SetInfo(this);
	}
}
