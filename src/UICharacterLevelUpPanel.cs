using UnityEngine;

/// <summary>
/// The level-up window: the next level and its cost in money. It raises the selected character
/// (paid with money, or by SMS when the money is short), or, opened by an item's strengthen, asks
/// that item's info panel to strengthen it.
/// </summary>
public class UICharacterLevelUpPanel : UIPanelBase
{
	private const int LevelUpCostPerLevel = 1000;

	public UIButton OK;
	public UIButton Cancel;

	public UILabel m_LevelLabel;
	public UILabel m_CostLabel;

	private UIEquipItemInfoPanel m_EquipPanel;
	private int m_Cost;

	public override void Awake_Init()
	{
		base.Awake_Init();

		UIEventListener.SetOnClickEvent(OK.gameObject, OkEvent);
		UIEventListener.SetOnClickEvent(Cancel.gameObject, CancelEvent);
	}

	public void SetInfo()
	{
		int level = Singleton<PlayerAccountManager>.instance.CharacterLevel;
		m_Cost = (level + 1) * LevelUpCostPerLevel;
		SetText(level);
	}

	public void SetInfo(UIEquipItemInfoPanel equipPanel)
	{
		m_EquipPanel = equipPanel;
		m_Cost = equipPanel.StrengthenCost;
		SetText(equipPanel.Level);
	}

	void SetText(int level)
	{
		m_LevelLabel.text = string.Format("Lv. {0} → Lv. {1}", level, level + 1);
		m_CostLabel.text = NGUIHelper.ReturnNumberAddComma(m_Cost);
	}

	void OkEvent(GameObject go)
	{
		if (m_EquipPanel != null)
		{
			m_EquipPanel.Strengthen();
			AnimationEndSuccess();
			return;
		}

		if (Singleton<PlayerAccountManager>.instance.isEnoughMoney(m_Cost))
		{
			PayResult(true);
			return;
		}

		PluyginNotify.instance.payType = PluyginNotify.PAY_TYPE.BUY_CHARLEVEL;
		PluyginNotify.instance.target = this;
		if (Singleton<Platform>.instance.pay_debug)
		{
			PayResult(true);
		}
		else
		{
			Singleton<Platform>.instance.smsPay("购买角色等级", "购买角色等级", string.Empty, string.Empty);
		}
	}

	void CancelEvent(GameObject go)
	{
		AnimationEndSuccess();
	}

	public void PayResult(bool result)
	{
		if (result)
		{
			Singleton<PlayerAccountManager>.instance.CharacterLevel++;
			Singleton<CommandManager>.instance.Excute(UILobbyPanel.LobbyPanelUpdate);
		}
		else
		{
			Debug.Log("pay fail");
		}
		AnimationEndSuccess();
	}
}
