/*
 * Runs the lobby panel that shows the player's currencies, account level gauge, the selected
 * character's stats, two skill slots and equipped items, and sends button clicks to other panels
 * or to purchase flows. Awake wires the click handlers, sets up the running character animation
 * and the skill highlight, registers an animation command that OnDestroy removes, then fills the
 * level gauge. The selected skill is kept in PlayerAccountManager.SelectSkill as 1 or 2 and is
 * mirrored by the two skillActiveButtons. Purchase handlers store a PAY_TYPE on
 * PluyginNotify.instance and point its target at this component. PayResult reads that type to
 * decide how much money or mandu to add, saves the totals through DataManager and runs the lobby
 * update command.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 유저 정보를 가지고 있는 패널
/// </summary>
public class UILobbyInfo : MonoBehaviour
{
    /// <summary>
    /// Key that Awake registers in CommandManager and OnDestroy removes again, so the command lives
    /// exactly as long as this panel.
    /// </summary>
    public static readonly string ChangeCharacterAnimation = "UILobbyInfo_ChangeCharacterAnimation";

    /// <summary>
    /// Values are cast to int and used as indexes into charInfoLabel by SetInfoText, so their order
    /// must match the label array: lv 0, hp 1, sp 2, attack 3.
    /// </summary>
    private enum stateInfo
    {
        lv,
        hp,
        sp,
        attack,
    }

    [HideInInspector]
    public UILobbyPanel parentPanel;

    public UISprite nameSprite;

    /// <summary>
    /// Entry i of these three arrays belongs to skill i of GetSkillInfoList. Awake wires only
    /// skillButtons 0 and 1, and the highlight code only touches the first two skillActiveButtons.
    /// </summary>
    public GameObject[] skillButtons;
    public GameObject[] skillLockButtons;
    public GameObject[] skillActiveButtons;

    public UIButton[] shopButtons;

    public UIButton charInfoButtons;
    public UIButton charLevelUpButton;
    public UIButton charBuyOpenButton;

    /// <summary>
    /// Both arrays are indexed by equipitemType cast to int. Slot 0 is also the item that drives
    /// the weapon run animation.
    /// </summary>
    public UIButton[] equipButtons;
    public UISprite[] equipLvLabel;

    public UIButton startButton;

    public UILabel manduTImeLabel;
    public UILabel[] countInfoLabel;
    public UILabel[] charInfoLabel;

    public UISpriteAnimation m_AnimatorCharacter;
    public UISpriteAnimation m_AnimatorCharacterWeapon;

    public UISprite m_ExpGauges;
    
    public UILabel m_UserLv;
    public UILabel m_UserExp;

    void Awake()
    {
        UIEventListener.Get(skillButtons[0]).onClick = SetFirstSkill;
        UIEventListener.Get(skillButtons[1]).onClick = SetSecondSkill;

        UIEventListener.setButtonFunction(skillLockButtons, LockSkill);
        UIEventListener.setButtonFunction(shopButtons, openShop);

        UIEventListener.SetOnClickEvent(charInfoButtons.gameObject, openInfo);
        UIEventListener.SetOnClickEvent(charLevelUpButton.gameObject, levelUpEvent);
        UIEventListener.SetOnClickEvent(charBuyOpenButton.gameObject, openCharShop);

        UIEventListener.SetOnClickEvent(startButton.gameObject, StartGame);

        // CharacterChangeRunAnimation reads equip slot 0 from EquipItemManager, so that manager
        // needs its data before this panel wakes.
        CharacterChangeRunAnimation();
        // Besides highlighting, this stores SelectSkill as 1 when it is still 0 or below, so the
        // first skill becomes the default selection.
        SkillActiveCheck();

        Singleton<CommandManager>.instance.Add(ChangeCharacterAnimation, new UILobbyInfoCharacterAnimationUpdateCommand(this));
        UpdateUserInfo();
    }

    void OnDestroy()
    {
        Singleton<CommandManager>.instance.Remove(ChangeCharacterAnimation);
    }

    /// <summary>
    /// Lets the parent panel give one click handler that every equip button shares.
    /// </summary>
    public void SetEquipButtonEvent(UIEventListener.VoidDelegate clickEvent)
    {
        UIEventListener.setButtonFunction(equipButtons, clickEvent);
    }

    /// <summary>
    /// Label order is 0 mandu, 1 money, 2 jewel. Mandu is printed as a plain number, while money
    /// and jewel go through ReturnNumberAddComma.
    /// </summary>
    public void UpdateCountInfo()
    {
        countInfoLabel[0].text = Singleton<PlayerAccountManager>.instance.Mandu.ToString();
        countInfoLabel[1].text = NGUIHelper.ReturnNumberAddComma(Singleton<PlayerAccountManager>.instance.Money);
        countInfoLabel[2].text = NGUIHelper.ReturnNumberAddComma(Singleton<PlayerAccountManager>.instance.Jewel);

        manduTImeLabel.text = NGUIHelper.ReturnTimeAddComma(Immortal<UIManager>.instance.Mandu_Time);
    }
    
    public void UpdateUserInfo()
    {
        DataManager ds = Singleton<DataManager>.instance;

        // GetLevel takes userExp by ref. After the call the gauge treats userExp as experience
        // within the current level and info.Exp as the amount that level needs.
        int userExp = ds.GetIntData(DRARITECGLOBAL_COMMON.DataKey.UserExp);

        //현재의 구조에서 현재 경험치로 최소값을 얻을 수도 있으므로 나누어져선 인된다.
        DRARITECGLOBAL_COMMON.UserLevelInfo info = ds.GetLevel(ref userExp).Value;
        
        m_UserLv.text = info.Level.ToString();

        // Example: userExp 30 and info.Exp 120 give 0.25, a quarter-filled gauge. Ratios above 1
        // are clamped so the gauge never overfills.
        float gaugePer = (float)userExp / info.Exp;
        gaugePer = gaugePer > 1 ? 1f : gaugePer;
        m_ExpGauges.fillAmount = gaugePer;

        // The int cast truncates rather than rounds, so 0.999 shows as 99%.
        gaugePer *= 100;
        m_UserExp.text = string.Format("{0}%", (int)gaugePer);
    }

    public void UpdateEquipInfo()
    {
        EquipItemManager equipItemManager = Singleton<EquipItemManager>.instance;

        // Slots whose item is null are skipped inside SetEquipItem and keep their previous icon.
        for (int i = 0, length = equipItemManager.Length; i < length; ++i)
        {
            SetEquipItem(i, equipItemManager[i]);
        }
    }

    public void UpdateCharacterInfo()
    {
        DRARITECGLOBAL_COMMON.PCStat pcStat = Singleton<PlayerAccountManager>.instance.PlayerCharacterStatus;

        string selectCharName = Singleton<PlayerAccountManager>.instance.SelectCharName;
        
        // The sprite name is "name_" plus the selected character name. MakePixelPerfect resizes
        // the widget to that sprite's own size.
        nameSprite.spriteName = string.Format("name_{0}", selectCharName);
        nameSprite.MakePixelPerfect();

        int characterLevel = Singleton<PlayerAccountManager>.instance.CharacterLevel;
        
        // The bracketed hex prefix is an NGUI colour tag. levelUpEvent later reads this same label
        // text to check the level cap.
        SetInfoText(stateInfo.lv, string.Format("[fcdb49]Lv. {0}",characterLevel));
        SetInfoText(stateInfo.attack, pcStat.damage1.ToString());
        SetInfoText(stateInfo.hp, pcStat.health.ToString());
        SetInfoText(stateInfo.sp, pcStat.mana.ToString());

        int lockCount = 0;

        List<DRARITECGLOBAL_COMMON.SkillInfo> skillInfoList = Singleton<DataManager>.instance.GetSkillInfoList(DRARITECGLOBAL_COMMON.PlayerCharacterType.None);
        for (int i = 0, length = skillInfoList.Count; i < length; ++i)
        {
            // A skill is unlocked when its required CharacterLevel is at or below the character's
            // level. A locked skill shows its lock button and hides the button's "Active" child,
            // but the skill button itself stays as it was.
            bool isSkillEnable = skillInfoList[i].CharacterLevel <= characterLevel;

            if (isSkillEnable)
            {
                skillLockButtons[i].SetActive(false);
                skillButtons[i].SetActive(true);
            }
            else
            {
                skillLockButtons[i].SetActive(true);
                skillButtons[i].transform.FindChild("Active").gameObject.SetActive(false);
                ++lockCount;
            }
        }

        // When both skills are locked, the highlight is left untouched. Otherwise SkillActiveCheck
        // reapplies it. Example: required levels 1 and 10 at character level 5 give lockCount 1,
        // so the highlight is refreshed.
        if (lockCount == 2)
        {
            return;
        }
        SkillActiveCheck();
    }

    void SkillActiveCheck()
    {
        int skillIndex = Singleton<PlayerAccountManager>.instance.SelectSkill;
        if (skillIndex <= 0)
        {
            Singleton<PlayerAccountManager>.instance.SelectSkill = 1;
        }

        // idx is the zero-based slot. Any value other than 0 or 1 matches no case and leaves both
        // highlights as they were.
        int idx = Singleton<PlayerAccountManager>.instance.SelectSkill - 1;

        switch (idx)
        {
            case 0:
                skillActiveButtons[0].SetActive(true);
                skillActiveButtons[1].SetActive(false);
                break;

            case 1:
                skillActiveButtons[0].SetActive(false);
                skillActiveButtons[1].SetActive(true);
                break;
        }
    }

    public void CharacterChangeRunAnimation()
    {
        string selectCharName = Singleton<PlayerAccountManager>.instance.SelectCharSpriteName;

        // The atlas is reloaded only when the current prefix does not already contain the selected
        // sprite name, so repeat calls for the same character skip Resources.Load. The path is
        // NGUICharAtlasPath + name + "Character_Atlas", and body and weapon share that atlas.
        if (!m_AnimatorCharacter.namePrefix.Contains(selectCharName))
        {
            UIAtlas charAtlas = Resources.Load(string.Format("{0}{1}Character_Atlas",
                                                    DRARITECGLOBAL_COMMON.NGUIResourcesPath.NGUICharAtlasPath, selectCharName), typeof(UIAtlas)) as UIAtlas;

            m_AnimatorCharacter.Sprite.atlas = charAtlas;
            m_AnimatorCharacterWeapon.Sprite.atlas = charAtlas;
            m_AnimatorCharacter.namePrefix = string.Format("{0}_Run", selectCharName);

            // The weapon prefix includes the character name, so it is rebuilt from the slot 0 item
            // whenever the character changes.
            DRARITECGLOBAL_COMMON.EquipItemInfo equipItemInfo = Singleton<EquipItemManager>.instance[0];
            WeaponChangeRunAnimation(equipItemInfo);
        }
    }

    void WeaponChangeRunAnimation(DRARITECGLOBAL_COMMON.EquipItemInfo info)
    {
        // The prefix joins the character sprite name and the item name with no separator, then
        // adds "_Run".
        m_AnimatorCharacterWeapon.namePrefix = string.Format("{0}{1}_Run",
                                                            Singleton<PlayerAccountManager>.instance.SelectCharSpriteName, info.name);

        // Both animations are reset together so body and weapon frames restart in step.
        m_AnimatorCharacter.Reset();
        m_AnimatorCharacterWeapon.Reset();
    }

    /// <summary>
    /// Public entry point that turns the equipment type into its slot index.
    /// </summary>
    public void SetEquipItem(DRARITECGLOBAL_COMMON.equipitemType _type, DRARITECGLOBAL_COMMON.EquipItemInfo info)
    {
        SetEquipItem((int)_type, info);
    }

    void SetEquipItem(int idx, DRARITECGLOBAL_COMMON.EquipItemInfo info)
    {
        // A null item leaves the slot's icon, badge and animation unchanged.
        if (info == null)
        {
            return;
        }

        equipButtons[idx].GetComponent<UISprite>().spriteName = info.iconName;
        //5000000 = ad 복권 일회성 || 6000000 = free 기간제 
        if (info.miValue[0] != 5000000 && info.miValue[0] != 6000000)
        {
            equipLvLabel[idx].gameObject.SetActive(true);
        }
        else
        {
            equipLvLabel[idx].gameObject.SetActive(false);
        }

        // The badge sprite is set even while the badge is hidden, so it is already correct if the
        // badge is shown later.
        equipLvLabel[idx].spriteName = string.Format("lvimg_{0}", EquipItemManager.GetEquipLevel(info));

        // Only slot 0 changes the weapon run animation.
        if (idx == 0)
        {
            WeaponChangeRunAnimation(info);
        }
    }

    void SetInfoText(stateInfo type, string text)
    {
        charInfoLabel[(int)type].text = text;
    }

    void LockSkill(GameObject go)
    {
        // The skill index comes from the last character of the clicked object's tag, counted from
        // '1': a tag ending in "2" gives index 1. Note that openShop counts its tag digit from
        // '0'.
        int length = go.tag.Length;
        int skillIndex = go.tag[length -1] - '1';

        DataManager dataManager = Singleton<DataManager>.instance;
        List<DRARITECGLOBAL_COMMON.SkillInfo> skillInfo = dataManager.GetSkillInfoList(DRARITECGLOBAL_COMMON.PlayerCharacterType.None);
        // The popup text is a format string from the text table, filled with the required level of
        // that skill.
        UIPanelBase minipopUp = Immortal<UIManager>.instance.ShowPanel(UI_PANEL.MINIPOPUP_PANEL);

        if (minipopUp)
        {
            // The null check covers ShowPanel returning nothing. DontRequireReceiver avoids an
            // error if the popup has no SetText method.
            minipopUp.SendMessage("SetText", string.Format(dataManager.GetText(13000049), skillInfo[skillIndex].CharacterLevel), SendMessageOptions.DontRequireReceiver);
        }
    }

    void SetFirstSkill(GameObject go)
    {
        // Tapping a skill that is already highlighted opens the skill info panel. Otherwise the
        // tap selects it. In both cases SkillEquipSetting then reapplies the highlight from
        // SelectSkill.
        if (skillActiveButtons[0].activeSelf)
        {
            Immortal<UIManager>.instance.ShowPanel(UI_PANEL.SKILLINFO_PANEL);
        }
        else
        {
            Singleton<PlayerAccountManager>.instance.SelectSkill = 1;
        }

        SkillEquipSetting(Singleton<PlayerAccountManager>.instance.SelectSkill);
    }

    void SetSecondSkill(GameObject go)
    {
        // Same behaviour as SetFirstSkill, for skill 2 and highlight index 1.
        if (skillActiveButtons[1].activeSelf)
        {
            Immortal<UIManager>.instance.ShowPanel(UI_PANEL.SKILLINFO_PANEL);
        }
        else
        {
            Singleton<PlayerAccountManager>.instance.SelectSkill = 2;
        }

        SkillEquipSetting(Singleton<PlayerAccountManager>.instance.SelectSkill);
    }

    /// <summary>
    /// Takes the one-based skill number, unlike SkillActiveCheck, which switches on the zero-based
    /// index. Other numbers change nothing.
    /// </summary>
    void SkillEquipSetting(int index)
    {
        switch (index)
        {
            case 1:
                skillActiveButtons[0].SetActive(true);
                skillActiveButtons[1].SetActive(false);
                break;

            case 2:
                skillActiveButtons[0].SetActive(false);
                skillActiveButtons[1].SetActive(true);
                break;
        }
    }

    void openShop(GameObject go)
    {
        int length = go.tag.Length;
        // The shop type is the last tag character counted from '0': 1 opens the mandu shop, 2
        // opens the money shop and 4 opens the equipment pick panel. Other digits do nothing.
        int type = go.tag[length - 1] - '0';

        // GetAdPoints is called before Platform.points and Platform.adPointCost are read for the
        // choice below.
        Singleton<Platform>.instance.GetAdPoints();
        int point = Platform.points;
        switch (type)
        {
            case 1:
                // When both values are non-negative, the exchange panel opens with its exchange,
                // watch-ad and close callbacks, the point balance, the cost and the shop type.
                // Otherwise the buy panel opens with its two price options. Each branch first sets
                // PluyginNotify's target to this component.
                if (point >= 0 && Platform.adPointCost >= 0)
                {
                    PluyginNotify.instance.target = this;

                    //open exchange panel
                    UIPanelBase exchangePanel = Immortal<UIManager>.instance.ShowPanel(UI_PANEL.EXCHANGESHOP_PANEL);
                    UIPopUpPanel_Exchange popPanel = exchangePanel as UIPopUpPanel_Exchange;
                    popPanel.SetData(AdExchange_Mandu, AdGet_Mandu, AdCloseManduEvent, point, Platform.adPointCost, 1);
                    Debug.Log("展示广告积分购买包子");
                }
                else
                {
                    PluyginNotify.instance.target = this;

                    UIPanelBase buyMandu = Immortal<UIManager>.instance.ShowPanel(UI_PANEL.BUYMANDU_PANEL);
                    UIPopUpPanel_BuyCoins popPanel = buyMandu as UIPopUpPanel_BuyCoins;
                    popPanel.SetData(RightEvent_Mandu, LeftEvent_Mandu, CloseEvent, Singleton<Platform>.instance.price_mandu2, Singleton<Platform>.instance.price_mandu1);
                    Debug.Log("充值包子");
                }
                break;
            case 2:
                if (point >= 0 && Platform.adPointCost >= 0)
                {
                    PluyginNotify.instance.target = this;

                    //open exchange panel
                    UIPanelBase exchangePanel = Immortal<UIManager>.instance.ShowPanel(UI_PANEL.EXCHANGESHOP_PANEL);
                    UIPopUpPanel_Exchange popPanel = exchangePanel as UIPopUpPanel_Exchange;
                    popPanel.SetData(AdExchange_Money, AdGet_Money, AdCloseMoneyEvent, point, Platform.adPointCost, 2);
                    Debug.Log("展示广告积分购买金币");
                }
                else
                {
                    PluyginNotify.instance.target = this;

                    UIPanelBase buyCoins = Immortal<UIManager>.instance.ShowPanel(UI_PANEL.BUYCOINS_PANEL);
                    UIPopUpPanel_BuyCoins popPanel = buyCoins as UIPopUpPanel_BuyCoins;
                    popPanel.SetData(RightEvent_Money, LeftEvent_Money, CloseEvent, Singleton<Platform>.instance.price_coin2, Singleton<Platform>.instance.price_coin1);
                    Debug.Log("充值金币");
                }
                break;

            case 4:
                Immortal<UIManager>.instance.ShowPanel(UI_PANEL.EQUIPPICK_PANEL);
                break;
        }
    }

    void openCharShop(GameObject go)
    {
        Immortal<UIManager>.instance.ShowPanel(UI_PANEL.CHARACTERSHOP_PANEL);
    }

    void levelUpEvent(GameObject go)
    {
        // The cap check looks at the level label text, not the stored level. For example,
        // "[fcdb49]Lv. 30" shows a message popup and returns without opening the level-up panel.
        if (charInfoLabel[(int)stateInfo.lv].text.Contains("30"))
        {
            //PopUp panel
            UIPanelBase minipopUp = Immortal<UIManager>.instance.ShowPanel(UI_PANEL.MINIPOPUP_PANEL);
            if (minipopUp)
            {
                minipopUp.SendMessage("SetText", Singleton<DataManager>.instance.GetText(13100014), SendMessageOptions.DontRequireReceiver);
            }

            return;
        }

		UIPanelBase levelUpPanel = Immortal<UIManager>.instance.ShowPanel(UI_PANEL.CHARACTERLEVELUP_PANEL);
		if (levelUpPanel) {
			(levelUpPanel as UICharacterLevelUpPanel).SetInfo ();
		}
    }

    void openInfo(GameObject go)
    {
        Immortal<UIManager>.instance.ShowPanel(UI_PANEL.CHARACTERINFO_PANEL);
    }

    void StartGame(GameObject go)
    {
        // Stops the lobby music, saves the lobby tutorial as cleared, and then moves the UI state
        // machine on with ACTION_NEXT.
        Immortal<AudioManager>.instance.StopBGM();

        //start game
        Singleton<DataManager>.instance.SaveData(DRARITECGLOBAL_COMMON.TutorialKey.StartLobbyTutorialClear, 1);
        Immortal<UIStateManager>.instance.ActionEvent(UIStateManager.UI_ACTION.ACTION_NEXT);
    }

    void AdExchange_Mandu(GameObject go)
    {
        // The pay type is recorded before payment so PayResult can tell which reward to grant. In
        // pay_debug mode PayResult(true) runs at once instead of smsPay.
        PluyginNotify.instance.payType = PluyginNotify.PAY_TYPE.EXCHANGE_MANDU1;

        if (Singleton<Platform>.instance.pay_debug)
        {
            //if debug mode
            PayResult(true);
        }
        else
        {
            Singleton<Platform>.instance.smsPay("兑换包子", "兑换包子", string.Empty, string.Empty);
        }

        Debug.LogError("积分兑馒头");
    }

    void AdGet_Mandu(GameObject go)
    {
        // Shows an ad, then opens the same mandu buy panel that openShop uses as its fallback.
        Singleton<Platform>.instance.ShowAdvertise(Platform.AdPositionType.buyAd);

        PluyginNotify.instance.target = this;

        UIPanelBase buyMandu = Immortal<UIManager>.instance.ShowPanel(UI_PANEL.BUYMANDU_PANEL);
        UIPopUpPanel_BuyCoins popPanel = buyMandu as UIPopUpPanel_BuyCoins;
        popPanel.SetData(RightEvent_Mandu, LeftEvent_Mandu, CloseEvent, Singleton<Platform>.instance.price_mandu2, Singleton<Platform>.instance.price_mandu1);
        Debug.Log("展示广告墙");
    }

    void AdExchange_Money(GameObject go)
    {
        // Same flow as AdExchange_Mandu, with the money exchange pay type.
        PluyginNotify.instance.payType = PluyginNotify.PAY_TYPE.EXCHANGE_MONEY1;

        if (Singleton<Platform>.instance.pay_debug)
        {
            //if debug mode
            PayResult(true);
        }
        else
        {
            Singleton<Platform>.instance.smsPay("兑换金币", "兑换金币", string.Empty, string.Empty);
        }
        
        Debug.LogError("积分兑换钱");
    }

    void AdGet_Money(GameObject go)
    {
        // Shows an ad, then opens the money buy panel with the same callbacks as openShop's
        // fallback.
        Singleton<Platform>.instance.ShowAdvertise(Platform.AdPositionType.buyAd);

        PluyginNotify.instance.target = this;

        UIPanelBase buyMandu = Immortal<UIManager>.instance.ShowPanel(UI_PANEL.BUYCOINS_PANEL);
        UIPopUpPanel_BuyCoins popPanel = buyMandu as UIPopUpPanel_BuyCoins;
        popPanel.SetData(RightEvent_Money, LeftEvent_Money, CloseEvent, Singleton<Platform>.instance.price_coin2, Singleton<Platform>.instance.price_coin1);
        Debug.Log("展示广告墙");
    }

    void AdCloseManduEvent(GameObject go)
    {
        // Closing the exchange panel leads straight into the matching buy panel.
        PluyginNotify.instance.target = this;

        UIPanelBase buyMandu = Immortal<UIManager>.instance.ShowPanel(UI_PANEL.BUYMANDU_PANEL);
        UIPopUpPanel_BuyCoins popPanel = buyMandu as UIPopUpPanel_BuyCoins;
        popPanel.SetData(RightEvent_Mandu, LeftEvent_Mandu, CloseEvent, Singleton<Platform>.instance.price_mandu2, Singleton<Platform>.instance.price_mandu1);
        Debug.Log("充值包子");
    }

    void AdCloseMoneyEvent(GameObject go)
    {
        PluyginNotify.instance.target = this;

        UIPanelBase buyMandu = Immortal<UIManager>.instance.ShowPanel(UI_PANEL.BUYCOINS_PANEL);
        UIPopUpPanel_BuyCoins popPanel = buyMandu as UIPopUpPanel_BuyCoins;
        popPanel.SetData(RightEvent_Money, LeftEvent_Money, CloseEvent, Singleton<Platform>.instance.price_coin2, Singleton<Platform>.instance.price_coin1);
        Debug.Log("充值金币");
    }

    void RightEvent_Money(GameObject go)
    {
        // The right and left handlers differ only in the pay type, which selects the reward size
        // in PayResult.
        PluyginNotify.instance.payType = PluyginNotify.PAY_TYPE.BUY_COINS_RIGHT_1;

        if (Singleton<Platform>.instance.pay_debug)
        {
            //if debug mode
            PayResult(true);
        }
        else
        {
            Singleton<Platform>.instance.smsPay("购买金币", "购买金币", string.Empty, string.Empty);
        }
    }

    void LeftEvent_Money(GameObject go)
    {
        PluyginNotify.instance.payType = PluyginNotify.PAY_TYPE.BUY_COINS_LEFT_1;

        if (Singleton<Platform>.instance.pay_debug)
        {
            //if debug mode
            PayResult(true);
        }
        else
        {
            Singleton<Platform>.instance.smsPay("购买金币", "购买金币", string.Empty, string.Empty);
        }
    }

    void RightEvent_Mandu(GameObject go)
    {
        PluyginNotify.instance.payType = PluyginNotify.PAY_TYPE.BUY_MANDUS_RIGHT_1;

        if (Singleton<Platform>.instance.pay_debug)
        {
            //if debug mode
            PayResult(true);
        }
        else
        {
            Singleton<Platform>.instance.smsPay("购买包子", "购买包子", string.Empty, string.Empty);
        }

    }

    void LeftEvent_Mandu(GameObject go)
    {
        PluyginNotify.instance.payType = PluyginNotify.PAY_TYPE.BUY_MANDUS_LEFT_1;

        if (Singleton<Platform>.instance.pay_debug)
        {
            //if debug mode
            PayResult(true);
        }
        else
        {
            Singleton<Platform>.instance.smsPay("购买包子", "购买包子", string.Empty, string.Empty);
        }
    }

    /// <summary>
    /// Close callback for the buy panels; it only logs.
    /// </summary>
    void CloseEvent(GameObject go)
    {
        Debug.Log("close");
    }

    public void PayResult(bool result)
    {
        // Money and mandu are both read and written back on every success, but only the matching
        // pay type adds anything. Money gets MONEY_RIGHT for the right button, or MONEY_LEFT for
        // the left button or a money exchange. Mandu gets +100 for the right button, or +50 for
        // the left button or a mandu exchange. Example: BUY_MANDUS_LEFT_1 with 20 mandu saves 70
        // and leaves money unchanged. payType is not cleared afterwards.
        if (result)
        {
            Singleton<Platform>.instance.GetAdPoints();

            int currentMoney = Singleton<DataManager>.instance.GetIntData(DRARITECGLOBAL_COMMON.DataKey.Money);
            if (PluyginNotify.instance.payType == PluyginNotify.PAY_TYPE.BUY_COINS_RIGHT_1)
            {
                currentMoney += DRARITECGLOBAL_COMMON.Common.MONEY_RIGHT;
            }
            else if (PluyginNotify.instance.payType == PluyginNotify.PAY_TYPE.BUY_COINS_LEFT_1 ||
                PluyginNotify.instance.payType == PluyginNotify.PAY_TYPE.EXCHANGE_MONEY1)
            {
                currentMoney += DRARITECGLOBAL_COMMON.Common.MONEY_LEFT;
            }

            Singleton<DataManager>.instance.SetIntData(DRARITECGLOBAL_COMMON.DataKey.Money, currentMoney);

            // The log prints the new total, not the amount added.
            Debug.Log("pay succes  add money: " + currentMoney);

            int currentMandu = Singleton<DataManager>.instance.GetIntData(DRARITECGLOBAL_COMMON.DataKey.Mandu);
            if (PluyginNotify.instance.payType == PluyginNotify.PAY_TYPE.BUY_MANDUS_RIGHT_1)
            {
                currentMandu += 100;
            }
            else if (PluyginNotify.instance.payType == PluyginNotify.PAY_TYPE.BUY_MANDUS_LEFT_1 ||
                PluyginNotify.instance.payType == PluyginNotify.PAY_TYPE.EXCHANGE_MANDU1)
            {
                currentMandu += 50;
            }

            Singleton<DataManager>.instance.SetIntData(DRARITECGLOBAL_COMMON.DataKey.Mandu, currentMandu);

            Debug.Log("pay succes  add mandu: " + currentMandu);

            // Runs the lobby panel's update command so the displayed totals pick up the new
            // values.
            Singleton<CommandManager>.instance.Excute(UILobbyPanel.LobbyPanelUpdate);
        }
        else
        {
            Debug.Log("pay fail");
        }
    }
}
