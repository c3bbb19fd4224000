/*
 * Character shop: the labels show Platform's guanyu and zhangfei prices in yuan, and each buy
 * button is disabled while that character is owned, meaning its saved level is above 0. A buy
 * click records the type in m_BuyCharacter and registers the pay type and this panel with
 * PluyginNotify. It then completes at once under pay_debug, or starts an SMS payment. PayResult
 * then saves the character's level, equips its default weapon, selects it, and asks the lobby
 * panel and the lobby character animation to update.
 */
using UnityEngine;
using DRARITECGLOBAL_COMMON;

/// <summary>
/// The character shop: Guan Yu (kuwan) and Zhang Fei (jangbi) are bought by SMS at the host's
/// prices. A bought character comes at level 2 with its default weapon and is selected.
/// </summary>
public class UIBuyCharacterPanel : UIPanelBase
{
	public UIButton m_KuwanButton;
	public UIButton m_JangbiButton;
	public UILabel m_KuwanPriceLabel;
	public UILabel m_JangbiPriceLabel;
	public UIButton m_CloseButton;

	private PlayerCharacterType m_BuyCharacter;

	public override void Awake_Init()
	{
		base.Awake_Init();
		UIEventListener.SetOnClickEvent(m_KuwanButton.gameObject, BuyKuwanEvent);
		UIEventListener.SetOnClickEvent(m_JangbiButton.gameObject, BuyJangbiEvent);
		UIEventListener.SetOnClickEvent(m_CloseButton.gameObject, CloseEvent);

		m_KuwanPriceLabel.text = Singleton<Platform>.instance.price_guanyu + "元";
		m_JangbiPriceLabel.text = Singleton<Platform>.instance.price_zhangfei + "元";
		UpdateButtons();
	}

	bool IsOwned(PlayerCharacterType type)
	{
		// The level key is formatted with the enum name; 0 means never bought, and a purchase
		// stores 2, so after buying this turns true.
		return Singleton<DataManager>.instance.GetIntData(string.Format(DataKey.Level, UtilManager.EnumToString(type))) > 0;
	}

	void UpdateButtons()
	{
		m_KuwanButton.isEnabled = !IsOwned(PlayerCharacterType.kuwan);
		m_JangbiButton.isEnabled = !IsOwned(PlayerCharacterType.jangbi);
	}

	void BuyKuwanEvent(GameObject go)
	{
		BuyCharacter(PlayerCharacterType.kuwan, PluyginNotify.PAY_TYPE.BUY_CHAR_GUANYU_BUY);
	}

	void BuyJangbiEvent(GameObject go)
	{
		BuyCharacter(PlayerCharacterType.jangbi, PluyginNotify.PAY_TYPE.BUY_CHAR_ZHANGFEI_BUY);
	}

	void BuyCharacter(PlayerCharacterType type, PluyginNotify.PAY_TYPE payType)
	{
		// A second purchase of an owned character stops here.
		if (IsOwned(type))
		{
			return;
		}
		// PayResult reads this later, so it must be set before any payment starts.
		m_BuyCharacter = type;
		PluyginNotify.instance.payType = payType;
		PluyginNotify.instance.target = this;
		if (Singleton<Platform>.instance.pay_debug)
		{
			PayResult(true);
		}
		else
		{
			Singleton<Platform>.instance.smsPay("购买角色", "购买角色", string.Empty, string.Empty);
		}
	}

	public void PayResult(bool result)
	{
		if (!result)
		{
			Debug.Log("pay fail");
			return;
		}
		string characterName = UtilManager.EnumToString(m_BuyCharacter);
		Singleton<DataManager>.instance.SaveData(string.Format(DataKey.Level, characterName), 2);
		Singleton<EquipItemManager>.instance.SetDefaltEquipItem(equipitemType.Weapon, string.Format(DataKey.EquipWeaponID, characterName), m_BuyCharacter);
		Singleton<PlayerAccountManager>.instance.selectChar = m_BuyCharacter;

		Singleton<CommandManager>.instance.Excute(UILobbyPanel.LobbyPanelUpdate);
		Singleton<CommandManager>.instance.Excute(UILobbyInfo.ChangeCharacterAnimation);
		// Redraws the buttons so the bought character's button becomes disabled.
		UpdateButtons();
	}

	void CloseEvent(GameObject go)
	{
		AnimationEndSuccess();
	}
}
