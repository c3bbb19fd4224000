/*
 * Info panel for the item of one UIEquipListBar, whose Info supplies the icon, name, level image
 * and two explanation texts; strengthen stays enabled only below the item's LevelMax. Strengthen
 * goes through UICharacterLevelUpPanel, whose OK calls Strengthen here. Strengthen pays
 * StrengthenCost from money when isEnoughMoney allows, otherwise through PluyginNotify and SMS, or
 * at once under pay_debug. PayResult(true) saves one level more under the item's level key,
 * refreshes the lobby and redraws this panel.
 */
using UnityEngine;
using DRARITECGLOBAL_COMMON;

/// <summary>
/// An owned item's info, opened from its equipment list bar. Strengthen asks through the level-up
/// window, then raises the item one level for money, or by SMS when the money is short.
/// </summary>
public class UIEquipItemInfoPanel : UIPanelBase
{
	private const int StrengthenCostPerLevel = 500;

	public UIButton strengthen;
	public UIButton BaseExit;

	public UISprite m_IconSprite;
	public UILabel m_NameLabel;
	public UISprite m_LevelSprite;
	public UILabel m_Explanation1;
	public UILabel m_Explanation2;

	private UIEquipListBar m_Bar;

	public int Level
	{
		get { return EquipItemManager.GetEquipLevel(m_Bar.Info); }
	}

	public int StrengthenCost
	{
		// Cost of the next level: at level 3 it is (3 + 1) * 500 = 2000.
		get { return (Level + 1) * StrengthenCostPerLevel; }
	}

	public override void Awake_Init()
	{
		base.Awake_Init();

		// Publishes this panel to UITutorialStates for the tutorial code.
		UITutorialStates.lobbyEquipInfoPanel = this;

		UIEventListener.SetOnClickEvent(strengthen.gameObject, StrengthenEvent);
		UIEventListener.SetOnClickEvent(BaseExit.gameObject, ExitEvent);
	}

	/// <summary>
	/// Shows the bar's item; the bar gets the item at its new level when the lobby list refreshes.
	/// </summary>
	public void SetInfo(UIEquipListBar bar)
	{
		m_Bar = bar;
		ShowInfo();
	}

	void ShowInfo()
	{
		EquipItemInfo info = m_Bar.Info;
		DataManager dataManager = Singleton<DataManager>.instance;

		m_IconSprite.spriteName = info.iconName;
		m_NameLabel.text = info.ViewName;
		m_LevelSprite.spriteName = string.Format("lvimg_{0}", Level);
		m_Explanation1.text = string.Format("[8b7861]{0}", NGUIHelper.StringListFormat(dataManager.GetText(info.miValue[19]), info.GetStringList(EquipItemInfo.EquipItemReferenceDictionary.ReferenceText2)));
		m_Explanation2.text = string.Format("[8b7861]{0}", NGUIHelper.StringListFormat(dataManager.GetText(info.miValue[20]), info.GetStringList(EquipItemInfo.EquipItemReferenceDictionary.ReferenceText3)));
		strengthen.isEnabled = Level < info.miValue[(int)equipIteminfomation.LevelMax];
	}

	void StrengthenEvent(GameObject go)
	{
		// A disabled button, meaning LevelMax has been reached, opens nothing.
		if (!strengthen.isEnabled)
		{
			return;
		}
		(Immortal<UIManager>.instance.ShowPanel(UI_PANEL.CHARACTERLEVELUP_PANEL) as UICharacterLevelUpPanel).SetInfo(this);
	}

	public void Strengthen()
	{
		if (Singleton<PlayerAccountManager>.instance.isEnoughMoney(StrengthenCost))
		{
			PayResult(true);
			return;
		}

		PluyginNotify.instance.payType = PluyginNotify.PAY_TYPE.STRENGTHEN_EQUIP;
		PluyginNotify.instance.target = this;
		if (Singleton<Platform>.instance.pay_debug)
		{
			PayResult(true);
		}
		else
		{
			Singleton<Platform>.instance.smsPay("强化装备", "强化装备", string.Empty, string.Empty);
		}
	}

	public void PayResult(bool result)
	{
		if (result)
		{
			// Level + 1 is computed before saving, e.g. level 3 is saved as 4.
			Singleton<DataManager>.instance.SaveData(string.Format(DataKey.Level, m_Bar.Info.name), Level + 1);
			Singleton<CommandManager>.instance.Excute(UILobbyPanel.LobbyPanelUpdate);
			// Redraws the level image, the texts and the strengthen button.
			ShowInfo();
		}
		else
		{
			Debug.Log("pay fail");
		}
	}

	void ExitEvent(GameObject go)
	{
		AnimationEndSuccess();
	}
}
