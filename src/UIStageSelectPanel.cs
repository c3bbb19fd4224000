/*
 * Drives the chapter and stage selection screen: it builds a tutorial bar plus one scrollable bar
 * per chapter, restores the last played chapter and stage from saved data, and scrolls between
 * chapters with the arrow buttons. Stage bars report a selection through MapInfo, which fills the
 * stage name, required level and Mandu cost labels from DataManager's current chapter and stage.
 * Starting a stage, returning from a finished stage and the shop buttons can open a purchase popup
 * first. Those paths store a PluyginNotify pay type, and PayResult applies whatever reward that
 * type names. The arrow handlers, Update and MoveScroll share the scroll state: m_SelectChapter,
 * currentSelectChapter, m_TargetPos and m_isButtonMove.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DRARITECGLOBAL_COMMON;

public class UIStageSelectPanel : UIPanelBase
{
    /// <summary>
    /// Text id for a one-time popup shown by Init; any nonzero value is shown once, formatted with
    /// the chapter, then cleared back to 0, so it has to be set before this panel's Init runs.
    /// </summary>
    public static int PopUpStringID = 0;
    /// <summary>
    /// Key under which Init registers a GameStartCommand and OnDestroy removes it; both must use
    /// this same string.
    /// </summary>
    public static readonly string GameStartString = "UIStageSelectPanel_GameStart";
    public GameObject m_MainButton = null;
    public GameObject m_StartButton = null;
    public UILabel m_UseManduLabel = null;
    public UISprite m_ExpBar = null;
    public UILabel m_UserLv = null;
    public UILabel m_UserExp = null;
    public UILabel m_ManduCount = null;
    public UILabel m_ManduTimer = null;
    public UILabel m_MoneyCount = null;
    public UILabel m_JewelCount = null;
    public UIButton[] m_AddButtons = null;
    public GameObject m_LeftButton = null;
    public GameObject m_RightButton = null;
    public UILabel m_StageName = null;
    public UILabel m_NeedLv = null;
    public Transform m_ScrollView = null;
    public StageSelectBGController m_BGController = null;
    /// <summary>
    /// Multiplier on the elapsed time fed to Lerp in MoveScroll; with 6 the interpolation factor
    /// reaches 1 after about a sixth of a second.
    /// </summary>
    public float m_fScrollSpeed = 6.0f;
    public UIButton m_infinity;

    public UIButton questButton;
    public GameObject questPanel;

    /// <summary>
    /// True while an arrow-triggered scroll is under way; Update calls MoveScroll only while it is
    /// set, and MoveScroll clears it on arrival.
    /// </summary>
    private bool m_isButtonMove = false;
    /// <summary>
    /// Scroll view x position that the current arrow scroll is heading for.
    /// </summary>
    private Vector3 m_TargetPos = Vector3.zero;
    /// <summary>
    /// Chapter the scroll view currently shows, with 0 meaning the tutorial bar; it changes only in
    /// Init and when a scroll finishes.
    /// </summary>
    private int m_SelectChapter = 0;

    /// <summary>
    /// Stage info last reported through MapInfo; its Mandu cost gates every game start on this
    /// screen.
    /// </summary>
    private DRARITECGLOBAL_COMMON.StageInfo m_StageInfo;

    /// <summary>
    /// Stage value saved before MoveScroll forces Stage to 1, so FirstSelect can put it back when
    /// no stage button gets clicked.
    /// </summary>
    private int m_beforeStage = 0;
    /// <summary>
    /// Chapter the arrows are heading to; it runs ahead of m_SelectChapter during a scroll and is
    /// copied into it when the scroll ends.
    /// </summary>
    private int currentSelectChapter = 0;

    private enum ArrowSelectDirection
    {
        RIGHT_ARROW_CLK,//右箭头按钮已按下
        LEFT_ARROW_CLK,//左箭头按钮已按下
    }

    /// <summary>
    /// Time accumulated since the current scroll started; reset to 0 when the target is reached.
    /// </summary>
    private float m_addTime = 0;


    //装备id
    private int equip_id = -1;
    /// <summary>
    /// Slot type of the item picked by Random_EquipID; after a Buy_EQUIP_MAX payment, PayResult
    /// equips equip_id into this slot.
    /// </summary>
    DRARITECGLOBAL_COMMON.equipitemType equip_type;

    //3件装备套装
    private List<int> equip_IDs = new List<int>() { 4010004, 5000002, 6000008 };

    /// <summary>
    /// Cached arrow components whose enabled flag doubles as a click lock: an arrow click disables
    /// its button, and only MoveScroll re-enables both.
    /// </summary>
    private UIButton leftArrowBtn;
    private UIButton rightArrowBtn;

    /// <summary>
    /// Instantiates the tutorial bar first and then one StageBar for each chapter from 1 to
    /// Common.MaxChapter under the scroll view, so the children appear in chapter order starting at
    /// chapter 0. Each bar gets MapInfo as its selection callback. Refresh_Stages repeats the same
    /// build.
    /// </summary>
    public override void Awake_Init()
    {
        base.Awake_Init();

        UITutorialStates.stageSelectPanel = this;

        UnityEngine.Object tutorialBarPrefab = Resources.Load(NGUIResourcesPath.NGUIItemPath + "StageBarTutorial");

        GameObject _allocated = Immortal<ResourceManager>.instance.LoadPrefap(tutorialBarPrefab, m_ScrollView.gameObject, Vector3.zero, Vector3.zero);
        UIStageBar _tmpBar = _allocated.GetComponent<UIStageBar>();
        if (_tmpBar)
            _tmpBar.SetTutorialChapter(0, 1, MapInfo);
        

        UnityEngine.Object stageBarPrefab = Resources.Load(NGUIResourcesPath.NGUIItemPath + "StageBar");
        for (int i = 0; i < Common.MaxChapter; i++)
        {
            _allocated = Immortal<ResourceManager>.instance.LoadPrefap(stageBarPrefab, m_ScrollView.gameObject, Vector3.zero, Vector3.zero);

            _tmpBar = _allocated.GetComponent<UIStageBar>();
            if (_tmpBar)
                _tmpBar.SetChapter(i + 1, MapInfo);
        }
        // The prefab references go out of use after instantiation, so a collection followed by
        // UnloadUnusedAssets lets Unity release loaded assets that nothing references any more.
        System.GC.Collect();//释放
        Resources.UnloadUnusedAssets();
    }

    public override void Init()
    {
        base.Init();

        // Registration paired with the removal in OnDestroy.
        Singleton<CommandManager>.instance.Add(GameStartString, new GameStartCommand(this));

        DataManager _db = Singleton<DataManager>.instance;

        Immortal<AudioManager>.instance.PlayBGM("StageSelect");

        // BeforePlayGame holds Chapter * ChapterDivision + Stage as saved by the start paths, so
        // the remainder is the stage and the quotient the chapter. A stored 0 yields chapter 1,
        // stage 1, and a remainder of 0 alone also falls back to stage 1.
        int beforePlayGame = _db.GetIntData(DataKey.BeforePlayGame);
        int stage = beforePlayGame % Common.ChapterDivision;  //数据库存的当前关卡数
        _db.Stage = stage == 0 ? 1 : stage;
        m_SelectChapter = beforePlayGame / Common.ChapterDivision;
        m_SelectChapter = m_SelectChapter == 0 ? 1 : m_SelectChapter;
        _db.Chapter = m_SelectChapter;

        currentSelectChapter = m_SelectChapter;

        // Places the scroll view chapter * 1136 to the left, the same spacing the arrow targets
        // use; chapter 3 gives x = -3408.
        m_ScrollView.localPosition = Vector3.left * m_SelectChapter * 1136;

        // Invoke with zero delay defers FirstSelect instead of running it inside Init.
        Invoke("FirstSelect", 0);

        UIEventListener.SetOnClickEvent(m_StartButton, StartBaseStageGame);
        UIEventListener.SetOnClickEvent(m_MainButton, BackLobby);

        UIEventListener.SetOnClickEvent(m_LeftButton, LeftArrow);
        UIEventListener.SetOnClickEvent(m_RightButton, RightArrow);

        UIEventListener.SetOnClickEvent(m_infinity.gameObject, StartInfinityGame);
        UIEventListener.SetOnClickEvent(questButton.gameObject, OpenQuestPanel);

        // Every button in m_AddButtons routes to openShop, which tells them apart by the last
        // character of each button's tag.
        UIEventListener.setButtonFunction(m_AddButtons, openShop);

        UpdateUserInfo();
        UpdateCountInfo();

        // The popup text gets the chapter as {0} and, for chapters above 5, text 13000042 as {1};
        // the id is reset afterwards so the popup appears only once.
        if (PopUpStringID != 0)
        {
            UIPanelBase level_panel = Immortal<UIManager>.instance.ShowPanel(UI_PANEL.MINIPOPUP_PANEL);
            string text = string.Format(_db.GetText(PopUpStringID), m_SelectChapter, (m_SelectChapter > 5 ? _db.GetText(13000042) : string.Empty));
            if (level_panel)
                level_panel.SendMessage("SetText", text, SendMessageOptions.DontRequireReceiver);
            PopUpStringID = 0;
        }
        // The UIButton components are cached because the arrow handlers and MoveScroll toggle
        // their enabled flag as a click lock.
        if (m_LeftButton)
        {
            leftArrowBtn = m_LeftButton.GetComponent<UIButton>();
        }
        if (m_RightButton)
        {
            rightArrowBtn = m_RightButton.GetComponent<UIButton>();
        }

        // Arrow visibility for the restored chapter: chapter 1 hides the left arrow, chapter 10
        // shows the left and hides the right, and any other chapter shows both. After each scroll,
        // MoveScroll sets them again using Common.MaxChapter.
        switch (currentSelectChapter)
        {
            case 1:
                m_LeftButton.SetActive(false);
                break;
            case 10:
                m_LeftButton.SetActive(true);
                m_RightButton.SetActive(false);
                break;
            default:
                m_LeftButton.SetActive(true);
                m_RightButton.SetActive(true);
                break;
        }


        // Post-stage offers run only when ClearStage exceeds 103 and the saved StageEndResult is
        // 1. The selected character's equipment set is offered when none of its three items is
        // owned; otherwise one next-quality item is offered. If no such item exists, a level-max
        // purchase is offered instead.
        if (Singleton<DataManager>.instance.GetIntData(DataKey.ClearStage) > 103)
        {
            Tutorial_Equipment.NextStep();

            if (Singleton<DataManager>.instance.GetIntData(DataKey.StageEndResult) == 1)
            {
                bool bAllEquip = false;
                //判断职业
                if (Singleton<PlayerAccountManager>.instance.selectChar == PlayerCharacterType.joun)
                {
                    // PayResult's set branch equips index 0 as weapon, 1 as armor and 2 as
                    // treasure, so each of these lists keeps that order.
                    equip_IDs = new List<int>() { 4010004, 5000002, 6000008 };
                }
                else if (Singleton<PlayerAccountManager>.instance.selectChar == PlayerCharacterType.kuwan)
                {
                    equip_IDs = new List<int>() { 4020006, 5000007, 6000007 };
                }
                else if (Singleton<PlayerAccountManager>.instance.selectChar == PlayerCharacterType.jangbi)
                {
                    equip_IDs = new List<int>() { 4030005, 5000003, 6000005 };
                }

                // Count3Equip reads equip_IDs, so the character-specific list has to be assigned
                // before this call.
                bAllEquip = Count3Equip();

                if (bAllEquip)
                {
                    PluyginNotify.instance.payType = PluyginNotify.PAY_TYPE.EQUIPMENTS_DISCOUNT;
                    PluyginNotify.instance.target = this;

                    UIPanelBase _panel = Immortal<UIManager>.instance.ShowPanel(UI_PANEL.BUY3EQUIPS_PANEL);

                    UIPopUpPanel_Buy3Equips panel = _panel as UIPopUpPanel_Buy3Equips;
                    panel.SetData(RightEvent_3Equips, Singleton<Platform>.instance.price_equipments_discount, equip_IDs);
                }
                else
                {
                    // Random_EquipID also sets equip_type, which PayResult uses when this purchase
                    // succeeds.
                    equip_id = Random_EquipID();
                    if (equip_id != -1)
                    {
                        PluyginNotify.instance.payType = PluyginNotify.PAY_TYPE.Buy_EQUIP_MAX;
                        PluyginNotify.instance.target = this;

                        EquipItemInfo equip_info = _db.GetEquipItemInfo(equip_id);
                        // The item's QualityPrice goes to the popup; RightEvent_Equip later
                        // charges QualityPrice * 100 for the same equip_id.
                        int quality = equip_info.miValue[(int)equipIteminfomation.QualityPrice];

                        UIPanelBase _panel = Immortal<UIManager>.instance.ShowPanel(UI_PANEL.BUYEQUIP_PANEL);

                        UIPopUpPanel_BuyEquips panel = _panel as UIPopUpPanel_BuyEquips;
                        panel.SetData(RightEvent_Equip, null, null, quality, equip_id);
                    }
                    else
                    {
                        string charName = UtilManager.EnumToString(Singleton<PlayerAccountManager>.instance.selectChar);
                        int charLevel = _db.GetIntData(string.Format(DataKey.Level, charName));
                        // No level-max offer appears for a character whose saved level is already
                        // 30.
                        if (charLevel != 30)
                        {
                            PluyginNotify.instance.payType = PluyginNotify.PAY_TYPE.LEVEL_MAX;
                            PluyginNotify.instance.target = this;

                            UIPanelBase _panel = Immortal<UIManager>.instance.ShowPanel(UI_PANEL.DIESTOP_PANEL);
                            UIPopUpPanel_DieStop _stopPanel = _panel as UIPopUpPanel_DieStop;
                            _stopPanel.SetData(UIPopUpPanel_DieStop.PopUpType.OnlyLevelMax, null, LevelMaxEvent, null, 2, 0, Singleton<Platform>.instance.price_levelup_max);
                        }

                    }
                }

                // Clearing StageEndResult makes these offers appear only once per saved result.
                _db.SaveData(DataKey.StageEndResult, 0);
            }
        }

    }

    /// <summary>
    /// Clicks the stage button for the current chapter and DataManager.Stage by finding it by name.
    /// For example, chapter 3, stage 2 looks up "StageBar3/StageButton/3 - 2", and chapter 0 uses
    /// the StageBarTutorial prefix. The click is sent only when the button exists and is not
    /// already selected; otherwise Stage is restored from m_beforeStage, which MoveScroll saved
    /// before forcing Stage to 1.
    /// </summary>
    private void FirstSelect()
    {
        Transform _select = null;
        if (m_SelectChapter == 0)
        {
            _select = m_ScrollView.Find(string.Format("StageBarTutorial{0}/StageButton/{0} - {1}", m_SelectChapter, Singleton<DataManager>.instance.Stage));
        }
        else
        {
            _select = m_ScrollView.Find(string.Format("StageBar{0}/StageButton/{0} - {1}", m_SelectChapter, Singleton<DataManager>.instance.Stage));
        }

        if (_select)
        {
            UIStageButton _stageButton = _select.gameObject.GetComponent<UIStageButton>();
            if (_stageButton && _stageButton.Select == false)
            {
                _select.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                return;
            }
        }

        Singleton<DataManager>.instance.Stage = m_beforeStage;
    }

    /// <summary>
    /// GetLevel receives the total experience by ref. The returned level's Exp divides whatever
    /// userExp holds after the call. The ratio is capped at 1 for the bar and truncated for the
    /// label, so 150 of 200 gives a 0.75 fill and "75%".
    /// </summary>
    private void UpdateUserInfo()
    {
        DataManager _db = Singleton<DataManager>.instance;

        int userExp = _db.GetIntData(DataKey.UserExp);
        UserLevelInfo levelData = _db.GetLevel(ref userExp).Value;

        m_UserLv.text = levelData.Level.ToString();

        float percent = (float)userExp / levelData.Exp;

        percent = percent > 1 ? 1 : percent;
        m_ExpBar.fillAmount = percent;

        m_UserExp.text = string.Format("{0}%", (int)(percent * 100));

    }

    /// <summary>
    /// Copies the account's Mandu, money and jewel counts and UIManager's Mandu timer into the
    /// labels; PayResult calls it after each successful payment.
    /// </summary>
    public void UpdateCountInfo()
    {
        PlayerAccountManager _account = Singleton<PlayerAccountManager>.instance;

        m_ManduCount.text = _account.Mandu.ToString();
        m_MoneyCount.text = NGUIHelper.ReturnNumberAddComma(_account.Money);
        m_JewelCount.text = NGUIHelper.ReturnNumberAddComma(_account.Jewel);

        m_ManduTimer.text = NGUIHelper.ReturnTimeAddComma(Immortal<UIManager>.instance.Mandu_Time);
    }

    /// <summary>
    /// Selection callback given to every stage bar. It reads the chapter and stage from DataManager
    /// rather than from the clicked object, so those must already hold the new selection when it
    /// runs. Chapter 0 shows text 13000063 with "1-stage"; other chapters use text 13000062 +
    /// chapter, so chapter 2 uses 13000064.
    /// </summary>
    private void MapInfo(GameObject _go)
    {
        DataManager _db = Singleton<DataManager>.instance;
        if (_db.Chapter == 0)
        {
            m_StageName.text = string.Format("{0} {1}-{2}", _db.GetText(13000063), 1, _db.Stage);
        }
        else
        {
            m_StageName.text = string.Format("{0} {1}-{2}", _db.GetText(13000062 + _db.Chapter), _db.Chapter, _db.Stage);
        }

        // Caches the stage info whose Mandu cost the start paths and PayResult check before
        // starting a game.
        m_StageInfo = _db.CurrentStageInfo().Value;

        m_NeedLv.text = string.Format(_db.GetText(13000073), m_StageInfo.OpenLevel);
        m_UseManduLabel.text = m_StageInfo.Mandu.ToString();

        // The background follows the selected chapter and stage.
        m_BGController.SelectBG(_db.Chapter, _db.Stage);
    }

    /// <summary>
    /// The back button only closes an open quest panel; otherwise, or when there is no quest panel,
    /// the music stops and the UI state goes back.
    /// </summary>
    private void BackLobby(GameObject _go)
    {
        if (questPanel != null)
        {
            if (questPanel.activeSelf)
            {
                questPanel.SetActive(false);
            }
            else
            {
                Immortal<AudioManager>.instance.StopBGM();
                Immortal<UIStateManager>.instance.ActionEvent(UIStateManager.UI_ACTION.ACTION_BACK);
            }
        }
        else
        {
            Immortal<AudioManager>.instance.StopBGM();
            Immortal<UIStateManager>.instance.ActionEvent(UIStateManager.UI_ACTION.ACTION_BACK);
        }
    }

    public void OpenQuestPanel(GameObject _go)
    {
        if (questPanel)
        {
            questPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Infinity mode opens at character level 10 or above, read from the saved level under the
    /// selected character's name; below that, only a message popup appears.
    /// </summary>
    public void StartInfinityGame(GameObject _go)
    {
        string charName = UtilManager.EnumToString(Singleton<PlayerAccountManager>.instance.selectChar);
        int charLevel = Singleton<DataManager>.instance.GetIntData(string.Format(DataKey.Level, charName));

        if (charLevel >= 10)
        {
            Immortal<AudioManager>.instance.StopBGM();//关闭背景音乐
            Singleton<DataManager>.instance.GETGameMode = GameMode.Infinity;
            // During the tutorial the mode is still set and the quest panel destroyed, but the UI
            // state does not advance.
            if (!Immortal<InGamePlayManager>.instance.GETIsTutorial) //如果不是教学模式
            {
                Immortal<UIStateManager>.instance.ActionEvent(UIStateManager.UI_ACTION.ACTION_NEXT);
            }
            if (questPanel != null)
            {
                Destroy(questPanel);
                questPanel = null;
            }
        }
        else
        {
            UIPanelBase minLevel_panel = Immortal<UIManager>.instance.ShowPanel(UI_PANEL.MINIPOPUP_PANEL);
            if (minLevel_panel)
                minLevel_panel.SendMessage("SetText", "无限战场，角色等级达到10级后开放！", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// With ClearStage at 103 or less, the unlock check and equipment offer are skipped and
    /// LeftEvent_Equip starts the game directly. Otherwise the highest cleared chapter is read from
    /// ClearStage's digits and a later chapter is refused. Then the game either starts at once or a
    /// next-quality item is offered first.
    /// </summary>
    public void StartBaseStageGame(GameObject _go)
    {
        if (Singleton<DataManager>.instance.GetIntData(DataKey.ClearStage) <= 103)
        {
            LeftEvent_Equip(null);
            return;
        }
        // A three-digit ClearStage such as 305 gives chapter 3 and stage 5 from its first and last
        // digits. Any longer value is treated as chapter 10 with its fourth character as the
        // stage, so 1004 gives stage 4.
        string clear = Singleton<DataManager>.instance.GetIntData(DataKey.ClearStage).ToString();
        int chapter, stage;

        if (clear.Length == 3)
        {
            chapter = int.Parse(clear[0].ToString());
            stage = int.Parse(clear[2].ToString());
        }
        else
        {
            chapter = 10;
            stage = int.Parse(clear[3].ToString());
        }

        // Only chapters are compared, so any stage inside an unlocked chapter passes this check.
        if (m_SelectChapter > chapter)
        {
            UIPanelBase minLevel_panel = Immortal<UIManager>.instance.ShowPanel(UI_PANEL.MINIPOPUP_PANEL);
            if (minLevel_panel)
                minLevel_panel.SendMessage("SetText", "关卡未开启", SendMessageOptions.DontRequireReceiver);
            return;
        }
        // A result of -1, meaning no next-quality item of any type exists, starts the game at
        // once; any other id shows the purchase offer first.
        equip_id = Random_EquipID();

        PluyginNotify.instance.payType = PluyginNotify.PAY_TYPE.Buy_EQUIP_MAX;
        if (equip_id == -1)
        {
            DataManager _db = Singleton<DataManager>.instance;
            // The game starts only if the account holds enough Mandu for the stage; the quest
            // panel is destroyed either way.
            if (Singleton<PlayerAccountManager>.instance.isEnoughMandu(m_StageInfo.Mandu))
            {
                Immortal<AudioManager>.instance.StopBGM();//关闭背景音乐
                Singleton<DataManager>.instance.GETGameMode = GameMode.Normal;
                Immortal<UIStateManager>.instance.ActionEvent(UIStateManager.UI_ACTION.ACTION_NEXT);

                // Saves chapter and stage in the form Init decodes on the next visit; chapter 3,
                // stage 2 is stored as 3 * ChapterDivision + 2.
                _db.SaveData(DataKey.BeforePlayGame, _db.Chapter * Common.ChapterDivision + _db.Stage);
            }
            if (questPanel != null)
            {
                Destroy(questPanel);
                questPanel = null;
            }
        }
        else
        {
            PluyginNotify.instance.target = this;

            EquipItemInfo equip_info = Singleton<DataManager>.instance.GetEquipItemInfo(equip_id);
            int quality = equip_info.miValue[(int)equipIteminfomation.QualityPrice];

            UIPanelBase _panel = Immortal<UIManager>.instance.ShowPanel(UI_PANEL.BUYEQUIP_PANEL);

            UIPopUpPanel_BuyEquips panel = _panel as UIPopUpPanel_BuyEquips;
            // Accepting pays for the item, declining starts the game without it, and closing runs
            // an empty handler.
            panel.SetData(RightEvent_Equip, LeftEvent_Equip, CloseEvent_Equip, quality, equip_id);
        }
    }

    /// <summary>
    /// Decline path of the equipment offer, also called directly when ClearStage is 103 or less; it
    /// uses the same Mandu-gated start sequence as the no-offer branch in StartBaseStageGame.
    /// </summary>
    private void LeftEvent_Equip(GameObject go)
    {
        Debug.Log("未购买装备，进入游戏");
        DataManager _db = Singleton<DataManager>.instance;
        if (Singleton<PlayerAccountManager>.instance.isEnoughMandu(m_StageInfo.Mandu))
        {
            Immortal<AudioManager>.instance.StopBGM();//关闭背景音乐
            Singleton<DataManager>.instance.GETGameMode = GameMode.Normal;
            Immortal<UIStateManager>.instance.ActionEvent(UIStateManager.UI_ACTION.ACTION_NEXT);

            _db.SaveData(DataKey.BeforePlayGame, _db.Chapter * Common.ChapterDivision + _db.Stage);
        }
        if (questPanel != null)
        {
            Destroy(questPanel);
            questPanel = null;

        }
    }

    /// <summary>
    /// Accept path of the single-item offer. With pay_debug the payment succeeds at once through
    /// PayResult; otherwise smsPay is asked for QualityPrice * 100, so a QualityPrice of 6 is sent
    /// as "600". The quest panel is destroyed here whatever the payment outcome.
    /// </summary>
    private void RightEvent_Equip(GameObject go)
    {
        Debug.Log("购买顶级装备，进入游戏");

        if (Singleton<Platform>.instance.pay_debug)
            PayResult(true);
        else
        {
            EquipItemInfo equip_info = Singleton<DataManager>.instance.GetEquipItemInfo(equip_id);
            int quality = equip_info.miValue[(int)equipIteminfomation.QualityPrice];
            Singleton<Platform>.instance.smsPay("购买顶级装备", "购买顶级装备", (quality * 100).ToString(), string.Empty);
        }

        if (questPanel != null)
        {
            Destroy(questPanel);
            questPanel = null;
        }
    }

    private void CloseEvent_Equip(GameObject go)
    {
    }

    /// <summary>
    /// Accept path of the level-max offer; PayResult raises the character to level 30 because Init
    /// set payType to LEVEL_MAX before showing this popup.
    /// </summary>
    private void LevelMaxEvent(GameObject go)
    {
        Debug.Log("一键满级");

        if (Singleton<Platform>.instance.pay_debug)
            PayResult(true);
        else
            Singleton<Platform>.instance.smsPay("一键满级", "一键满级", string.Empty, string.Empty);
    }

    /// <summary>
    /// 获取指定类型中下一个品质的装备
    /// </summary>
    private int GetNextEquip(equipitemType _key)
    {
        // The id list is looked up by type name first and, when that returns null, by type name
        // joined with the selected character's name.
        string _equipName = UtilManager.EnumToString(_key);
        List<int> allEquipList = Singleton<DataManager>.instance.GetIDList(_equipName);

        if (allEquipList == null)
            allEquipList = Singleton<DataManager>.instance.GetIDList(string.Format("{0}_{1}", _equipName, Singleton<PlayerAccountManager>.instance.SelectCharName));

        EquipItemInfo equipInfo = null;

        // Highest Quality among owned items, meaning items with a saved level of 1 or more; it
        // stays 0 when none is owned, so the next loop then looks for quality 1.
        int maxLevelQuality = 0;
        //获取已经拥有的装备的最高品质
        for (int i = 0; i < allEquipList.Count; i++)
        {

            equipInfo = Singleton<DataManager>.instance.GetEquipItemInfo(allEquipList[i]);
            string equip_itemName = Singleton<DataManager>.instance.GetEquipItemName(allEquipList[i]);
            int equip_level = Singleton<DataManager>.instance.GetIntData(string.Format(DataKey.Level, equip_itemName));
            if (equip_level >= 1)
            {
                if (equipInfo.miValue[(int)equipIteminfomation.Quality] > maxLevelQuality)
                    maxLevelQuality = equipInfo.miValue[(int)equipIteminfomation.Quality];
            }
        }

        //获取当前装备的下一个品质的装备
        for (int i = 0; i < allEquipList.Count; i++)
        {
            // Returns the first listed item whose Quality is exactly one above the owned maximum,
            // so owned qualities 1 and 3 give a search for 4. Returns -1 when no item has that
            // quality, including when the top quality is already owned.
            equipInfo = Singleton<DataManager>.instance.GetEquipItemInfo(allEquipList[i]);
            if (equipInfo.miValue[(int)equipIteminfomation.Quality] == (maxLevelQuality + 1))
            {
                Debug.Log(equipInfo.ViewName + " Quality:" + equipInfo.miValue[(int)equipIteminfomation.Quality] + " Quality_Price:" + equipInfo.miValue[(int)equipIteminfomation.QualityPrice]);
                return allEquipList[i];
            }
        }
        return -1;
    }

    /// <summary>
    /// 随机返回3个装备类型中的1种
    /// </summary>
    /// <returns>有装备返回装备id，没有装备返回-1</returns>
    private int Random_EquipID()
    {
        // Each type's candidate is computed once per call, and -1 is returned only when all three
        // are -1.
        int weapon_ID = GetNextEquip(equipitemType.Weapon);
        int armor_ID = GetNextEquip(equipitemType.Armor);
        int talisman_ID = GetNextEquip(equipitemType.Treasure);

        if (weapon_ID == -1 && armor_ID == -1 && talisman_ID == -1)
        {
            return -1;
        }

        // Range with int arguments excludes the upper bound, so this picks 0, 1 or 2. Landing on a
        // type without a candidate recurses and draws again; this ends because at least one
        // candidate exists. Each successful pick also stores its slot in equip_type.
        int randomValue = UnityEngine.Random.Range(0, 3);
        if (randomValue == 0)
        {
            if (weapon_ID != -1)
            {
                equip_type = DRARITECGLOBAL_COMMON.equipitemType.Weapon;
                return weapon_ID;
            }
            else
                return Random_EquipID();
        }
        else if (randomValue == 1)
        {
            if (armor_ID != -1)
            {
                equip_type = DRARITECGLOBAL_COMMON.equipitemType.Armor;
                return armor_ID;
            }
            else
                return Random_EquipID();

        }
        else
        {
            if (talisman_ID != -1)
            {
                equip_type = DRARITECGLOBAL_COMMON.equipitemType.Treasure;
                return talisman_ID;
            }
            else
                return Random_EquipID();
        }
    }

    //套装装备是否均未拥有
    private bool Count3Equip()
    {
        // Returns true only when all three set items have a saved level of 0; the first owned item
        // ends the loop with false.
        for (int i = 0; i < 3; i++)
        {
            EquipItemInfo equip_info = Singleton<DataManager>.instance.GetEquipItemInfo(equip_IDs[i]);
            if (Singleton<DataManager>.instance.GetIntData(string.Format(DataKey.Level, equip_info.name)) != 0)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Disabling the button first ignores repeated clicks until MoveScroll re-enables both arrows
    /// after the scroll arrives.
    /// </summary>
    private void LeftArrow(GameObject go)
    {
        if (leftArrowBtn.enabled == true)
        {
            leftArrowBtn.enabled = false;
            if (m_SelectChapter > 1)
            {
                currentSelectChapter--;
                ArrowButtonEvent(ArrowSelectDirection.LEFT_ARROW_CLK);
            }
        }
    }

    /// <summary>
    /// Mirrors LeftArrow, moving one chapter right and bounded by Common.MaxChapter.
    /// </summary>
    private void RightArrow(GameObject go)
    {
        if (rightArrowBtn.enabled == true)
        {
            rightArrowBtn.enabled = false;
            if (m_SelectChapter < Common.MaxChapter)
            {
                currentSelectChapter++;
                ArrowButtonEvent(ArrowSelectDirection.RIGHT_ARROW_CLK);
            }
        }
    }

    /// <summary>
    /// Targets one 1136 step left or right of the current chapter's position. From chapter 3 at
    /// -3408, a right click aims at -4544, the position of chapter 4, and a left click aims at
    /// -2272.
    /// </summary>
    private void ArrowButtonEvent(ArrowSelectDirection arrowClickDir)
    {
        float targetPosX = 0.0f;

        switch (arrowClickDir)
        {
            case ArrowSelectDirection.LEFT_ARROW_CLK:
                targetPosX = 1136.0f;
                break;
            case ArrowSelectDirection.RIGHT_ARROW_CLK:
                targetPosX = -1136.0f;
                break;
        }

        m_TargetPos = Vector3.right * (((m_SelectChapter * -1136) + targetPosX));

        m_isButtonMove = true;
    }

    /// <summary>
    /// Scrolling is driven frame by frame only while an arrow move is pending.
    /// </summary>
    void Update()
    {
        if (m_isButtonMove)
        {
            MoveScroll(ref m_isButtonMove, m_TargetPos);
        }
    }

    /// <summary>
    /// Destroys every existing child of the scroll view, then creates the tutorial bar and one bar
    /// per chapter again, in the same order as Awake_Init.
    /// </summary>
    public void Refresh_Stages()
    {
        Debug.Log("刷新关卡界面");

        foreach (Transform _child in m_ScrollView.transform)
        {
            Destroy(_child.gameObject);
        }

        UnityEngine.Object tutorialBarPrefab = Resources.Load(NGUIResourcesPath.NGUIItemPath + "StageBarTutorial");

        GameObject _allocated = Immortal<ResourceManager>.instance.LoadPrefap(tutorialBarPrefab, m_ScrollView.gameObject, Vector3.zero, Vector3.zero);
        UIStageBar _tmpBar = _allocated.GetComponent<UIStageBar>();
        if (_tmpBar)
            _tmpBar.SetTutorialChapter(0, 1, MapInfo);


        UnityEngine.Object stageBarPrefab = Resources.Load(NGUIResourcesPath.NGUIItemPath + "StageBar");
        for (int i = 0; i < Common.MaxChapter; i++)
        {
            _allocated = Immortal<ResourceManager>.instance.LoadPrefap(stageBarPrefab, m_ScrollView.gameObject, Vector3.zero, Vector3.zero);

            _tmpBar = _allocated.GetComponent<UIStageBar>();
            if (_tmpBar)
                _tmpBar.SetChapter(i + 1, MapInfo);
        }
    }

    /// <summary>
    /// The Lerp factor grows with elapsed time, so the view eases toward the target and the factor
    /// reaches 1 after 1 / m_fScrollSpeed seconds. Once within 1 unit on x, the arrows unlock and
    /// the pending chapter becomes m_SelectChapter. Stage is then forced to 1, with the old value
    /// kept in m_beforeStage, and FirstSelect clicks stage 1 of the new chapter. The ref parameter
    /// clears m_isButtonMove.
    /// </summary>
    void MoveScroll(ref bool isMove, Vector3 targetPos)
    {
        m_addTime += Time.deltaTime;

        m_ScrollView.localPosition = Vector3.Lerp(m_ScrollView.localPosition, targetPos, m_addTime * m_fScrollSpeed);

        if (Mathf.Abs(m_ScrollView.localPosition.x - targetPos.x) < 1.0f)
        {
            leftArrowBtn.enabled = true;
            rightArrowBtn.enabled = true;

            m_addTime = 0;
            isMove = false;
            m_SelectChapter = currentSelectChapter;
            m_beforeStage = Singleton<DataManager>.instance.Stage;
            Singleton<DataManager>.instance.Stage = 1;
            FirstSelect();

            // Hides the left arrow on chapter 1 and the right arrow on the last chapter.
            m_LeftButton.SetActive(m_SelectChapter != 1);
            m_RightButton.SetActive(m_SelectChapter != Common.MaxChapter);
        }
    }

    /// <summary>
    /// Removes the command that Init registered under GameStartString.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
        Singleton<CommandManager>.instance.Remove(GameStartString);
    }

    /// <summary>
    /// The tag's last character is turned into a digit, so a tag ending in '4' gives 4, which opens
    /// the equipment pick panel; unmatched values do nothing. For 1 and 2, points are refreshed
    /// first. When both the current points and the exchange cost are non-negative, the ad-point
    /// exchange panel is shown; otherwise the direct purchase panel is shown.
    /// </summary>
    void openShop(GameObject go)
    {
        int len = go.tag.Length; //获取按钮上tag的长度
        int nTag = go.tag[len - 1] - '0'; //(char类型转int)获取按钮类型  1冲包子 2冲钱
        Singleton<Platform>.instance.GetAdPoints();
        int currentPoint = Platform.points; //当前积分
        switch (nTag)
        {
            case 1:
                if (currentPoint >= 0 && Platform.adPointCost >= 0)    //积分不为负数
                {
                    PluyginNotify.instance.target = this;
                    UIPanelBase _panel = Immortal<UIManager>.instance.ShowPanel(UI_PANEL.EXCHANGESHOP_PANEL);
                    UIPopUpPanel_Exchange panel = _panel as UIPopUpPanel_Exchange;
                    panel.SetData(AdExchange_Mandu, AdGet_Mandu, AdCloseManduEvent, currentPoint, Platform.adPointCost, 1);
                    Debug.Log("展示广告积分购买包子");
                }
                else
                {
                    PluyginNotify.instance.target = this;
                    UIPanelBase _panel = Immortal<UIManager>.instance.ShowPanel(UI_PANEL.BUYMANDU_PANEL);
                    UIPopUpPanel_BuyCoins panel = _panel as UIPopUpPanel_BuyCoins;
                    panel.SetData(RightEvent_Mandu, LeftEvent_Mandu, CloseEvent, Singleton<Platform>.instance.price_mandu2, Singleton<Platform>.instance.price_mandu1);
                    Debug.Log("充值包子");
                }
                break;
            case 2:
                if (currentPoint >= 0 && Platform.adPointCost >= 0)
                {
                    PluyginNotify.instance.target = this;
                    UIPanelBase _panel = Immortal<UIManager>.instance.ShowPanel(UI_PANEL.EXCHANGESHOP_PANEL);
                    UIPopUpPanel_Exchange panel = _panel as UIPopUpPanel_Exchange;
                    panel.SetData(AdExchange_Money, AdGet_Money, AdCloseMoneyEvent, currentPoint, Platform.adPointCost, 2);
                    Debug.Log("展示广告积分购买金币");
                }
                else
                {
                    PluyginNotify.instance.target = this;
                    UIPanelBase _panel = Immortal<UIManager>.instance.ShowPanel(UI_PANEL.BUYCOINS_PANEL);
                    UIPopUpPanel_BuyCoins panel = _panel as UIPopUpPanel_BuyCoins;
                    panel.SetData(RightEvent_Money, LeftEvent_Money, CloseEvent, Singleton<Platform>.instance.price_coin2, Singleton<Platform>.instance.price_coin1);
                    Debug.Log("充值金币");
                }
                break;
            case 4:
                Immortal<UIManager>.instance.ShowPanel(UI_PANEL.EQUIPPICK_PANEL);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The exchange uses EXCHANGE_MANDU2, which PayResult rewards like the left Mandu purchase,
    /// with 50 Mandu.
    /// </summary>
    private void AdExchange_Mandu(GameObject go)
    {
        PluyginNotify.instance.payType = PluyginNotify.PAY_TYPE.EXCHANGE_MANDU2;

        if (Singleton<Platform>.instance.pay_debug)
            PayResult(true);
        else
            Singleton<Platform>.instance.smsPay("兑换包子", "兑换包子", string.Empty, string.Empty);
        Debug.LogError("积分兑馒头");
    }

    /// <summary>
    /// Shows an ad and then the regular Mandu purchase panel, with the same callbacks openShop
    /// uses.
    /// </summary>
    private void AdGet_Mandu(GameObject go)
    {
        Singleton<Platform>.instance.ShowAdvertise(Platform.AdPositionType.buyAd);

        PluyginNotify.instance.target = this;
        UIPanelBase _panel = Immortal<UIManager>.instance.ShowPanel(UI_PANEL.BUYMANDU_PANEL);
        UIPopUpPanel_BuyCoins panel = _panel as UIPopUpPanel_BuyCoins;
        panel.SetData(RightEvent_Mandu, LeftEvent_Mandu, CloseEvent, Singleton<Platform>.instance.price_mandu2, Singleton<Platform>.instance.price_mandu1);
        Debug.Log("展示广告墙");
    }

    private void AdExchange_Money(GameObject go)
    {
        PluyginNotify.instance.payType = PluyginNotify.PAY_TYPE.EXCHANGE_MONEY2;

        if (Singleton<Platform>.instance.pay_debug)
            PayResult(true);
        else
            Singleton<Platform>.instance.smsPay("兑换金币", "兑换金币", string.Empty, string.Empty);
        Debug.LogError("积分兑换钱");
    }

    private void AdGet_Money(GameObject go)
    {
        Singleton<Platform>.instance.ShowAdvertise(Platform.AdPositionType.buyAd);

        PluyginNotify.instance.target = this;
        UIPanelBase _panel = Immortal<UIManager>.instance.ShowPanel(UI_PANEL.BUYCOINS_PANEL);
        UIPopUpPanel_BuyCoins panel = _panel as UIPopUpPanel_BuyCoins;
        panel.SetData(RightEvent_Money, LeftEvent_Money, CloseEvent, Singleton<Platform>.instance.price_coin2, Singleton<Platform>.instance.price_coin1);
        Debug.Log("展示广告墙");
    }

    /// <summary>
    /// Closing the exchange panel falls back to the regular Mandu purchase panel, like AdGet_Mandu
    /// but without the ad.
    /// </summary>
    private void AdCloseManduEvent(GameObject go)
    {
        PluyginNotify.instance.target = this;
        UIPanelBase _panel = Immortal<UIManager>.instance.ShowPanel(UI_PANEL.BUYMANDU_PANEL);
        UIPopUpPanel_BuyCoins panel = _panel as UIPopUpPanel_BuyCoins;
        panel.SetData(RightEvent_Mandu, LeftEvent_Mandu, CloseEvent, Singleton<Platform>.instance.price_mandu2, Singleton<Platform>.instance.price_mandu1);
        Debug.Log("充值包子");
    }

    private void AdCloseMoneyEvent(GameObject go)
    {
        PluyginNotify.instance.target = this;
        UIPanelBase _panel = Immortal<UIManager>.instance.ShowPanel(UI_PANEL.BUYCOINS_PANEL);
        UIPopUpPanel_BuyCoins panel = _panel as UIPopUpPanel_BuyCoins;
        panel.SetData(RightEvent_Money, LeftEvent_Money, CloseEvent, Singleton<Platform>.instance.price_coin2, Singleton<Platform>.instance.price_coin1);
        Debug.Log("充值金币");
    }

    /// <summary>
    /// For money purchases, PayResult adds Common.MONEY_RIGHT for this pay type, and
    /// Common.MONEY_LEFT for the left purchase and the point exchange.
    /// </summary>
    private void RightEvent_Money(GameObject go)
    {
        PluyginNotify.instance.payType = PluyginNotify.PAY_TYPE.BUY_COINS_RIGHT_2;
        if (Singleton<Platform>.instance.pay_debug)
            PayResult(true);
        else
            Singleton<Platform>.instance.smsPay("购买金币", "购买金币", string.Empty, string.Empty);
    }

    private void LeftEvent_Money(GameObject go)
    {
        PluyginNotify.instance.payType = PluyginNotify.PAY_TYPE.BUY_COINS_LEFT_2;

        if (Singleton<Platform>.instance.pay_debug)
            PayResult(true);
        else
            Singleton<Platform>.instance.smsPay("购买金币", "购买金币", string.Empty, string.Empty);
    }

    /// <summary>
    /// For Mandu purchases, PayResult adds 100 for the right option and 50 for the left option and
    /// the exchange.
    /// </summary>
    private void RightEvent_Mandu(GameObject go)
    {
        PluyginNotify.instance.payType = PluyginNotify.PAY_TYPE.BUY_MANDUS_RIGHT_2;

        if (Singleton<Platform>.instance.pay_debug)
            PayResult(true);
        else
            Singleton<Platform>.instance.smsPay("购买包子", "购买包子", string.Empty, string.Empty);
    }

    private void LeftEvent_Mandu(GameObject go)
    {
        PluyginNotify.instance.payType = PluyginNotify.PAY_TYPE.BUY_MANDUS_LEFT_2;

        if (Singleton<Platform>.instance.pay_debug)
            PayResult(true);
        else
            Singleton<Platform>.instance.smsPay("购买包子", "购买包子", string.Empty, string.Empty);
    }

    private void CloseEvent(GameObject go)
    {
        Debug.Log("close");
    }

    /// <summary>
    /// Relies on the EQUIPMENTS_DISCOUNT pay type that Init set before showing the set popup;
    /// PayResult then grants and equips the three items in equip_IDs.
    /// </summary>
    private void RightEvent_3Equips(GameObject go)
    {
        Debug.Log("购买套装，进入游戏");

        if (Singleton<Platform>.instance.pay_debug)
            PayResult(true);
        else
            Singleton<Platform>.instance.smsPay("购买装备套装", "购买装备套装", string.Empty, string.Empty);
    }

    /// <summary>
    /// Applies a successful purchase made on this screen, chosen by PluyginNotify's current
    /// payType; the pay_debug paths call it directly with true. A failure only logs.
    /// </summary>
    public void PayResult(bool result)
    {
        if (result)
        {
            // Points are fetched again after any successful payment.
            Singleton<Platform>.instance.GetAdPoints();

            if (PluyginNotify.instance.payType == PluyginNotify.PAY_TYPE.Buy_EQUIP_MAX)
            {
                EquipItemInfo equip_info = Singleton<DataManager>.instance.GetEquipItemInfo(equip_id);
                // The item's saved level is set to its LevelMax, and the LevelMaxUpCost slot of
                // the in-memory info is overwritten with the same value. The item is then equipped
                // into equip_type, and the game starts under the same Mandu check as the other
                // start paths.
                Singleton<DataManager>.instance.SaveData(string.Format(DataKey.Level, equip_info.name), equip_info.miValue[(int)equipIteminfomation.LevelMax]);
                equip_info.miValue[(int)equipIteminfomation.LevelMaxUpCost] = equip_info.miValue[(int)equipIteminfomation.LevelMax];

                Singleton<EquipItemManager>.instance.EquipItem(equip_type, equip_info);
                Singleton<CommandManager>.instance.Excute(UILobbyPanel.LobbyPanelUpdate);


                DataManager _db = Singleton<DataManager>.instance;
                if (Singleton<PlayerAccountManager>.instance.isEnoughMandu(m_StageInfo.Mandu))
                {
                    Immortal<AudioManager>.instance.StopBGM();//关闭背景音乐
                    Singleton<DataManager>.instance.GETGameMode = GameMode.Normal;
                    Immortal<UIStateManager>.instance.ActionEvent(UIStateManager.UI_ACTION.ACTION_NEXT);

                    _db.SaveData(DataKey.BeforePlayGame, _db.Chapter * Common.ChapterDivision + _db.Stage);
                }
                if (questPanel != null)
                {
                    Destroy(questPanel);
                    questPanel = null;
                }
            }
            else if (PluyginNotify.instance.payType == PluyginNotify.PAY_TYPE.EQUIPMENTS_DISCOUNT)
            {
                // Each set item gets level 1; index 0 goes to the weapon slot, 1 to armor and 2 to
                // treasure.
                for (int i = 0; i < 3; i++)
                {
                    EquipItemInfo equip_info = Singleton<DataManager>.instance.GetEquipItemInfo(equip_IDs[i]);
                    Singleton<DataManager>.instance.SaveData(string.Format(DataKey.Level, equip_info.name), 1);
                    equip_info.miValue[(int)equipIteminfomation.LevelMaxUpCost] = 1;
                    if (i == 0)
                    {
                        Singleton<EquipItemManager>.instance.EquipItem(DRARITECGLOBAL_COMMON.equipitemType.Weapon, equip_info);
                    }
                    else if (i == 1)
                    {
                        Singleton<EquipItemManager>.instance.EquipItem(DRARITECGLOBAL_COMMON.equipitemType.Armor, equip_info);
                    }
                    else if (i == 2)
                    {
                        Singleton<EquipItemManager>.instance.EquipItem(DRARITECGLOBAL_COMMON.equipitemType.Treasure, equip_info);
                    }
                }
            }

            // Sets both the account's CharacterLevel and the saved level under the character's
            // name to 30; the value read back only feeds the log.
            if (PluyginNotify.instance.payType == PluyginNotify.PAY_TYPE.LEVEL_MAX)
            {
                Singleton<PlayerAccountManager>.instance.CharacterLevel = 30;
                string charName = UtilManager.EnumToString(Singleton<PlayerAccountManager>.instance.selectChar);
                DataManager _db = Singleton<DataManager>.instance;
                _db.SaveData(string.Format(DataKey.Level, charName), 30);

                int charLevel = _db.GetIntData(string.Format(DataKey.Level, charName));
                Debug.Log("charName :" + charName + "  charLevel :" + charLevel);
            }

            // Money and Mandu are always read and written back, even for pay types that add
            // nothing, in which case the stored value stays the same.
            int money = Singleton<DataManager>.instance.GetIntData(DataKey.Money);
            if (PluyginNotify.instance.payType == PluyginNotify.PAY_TYPE.BUY_COINS_RIGHT_2)
            {
                money += Common.MONEY_RIGHT;
            }         
            else if(PluyginNotify.instance.payType == PluyginNotify.PAY_TYPE.BUY_COINS_LEFT_2 || PluyginNotify.instance.payType == PluyginNotify.PAY_TYPE.EXCHANGE_MONEY2)
            {
                money += Common.MONEY_LEFT;
            }
            Singleton<DataManager>.instance.SetIntData(DataKey.Money, money);
            Debug.Log("pay succes  add money: " + money);

            int mandu = Singleton<DataManager>.instance.GetIntData(DataKey.Mandu);
            if (PluyginNotify.instance.payType == PluyginNotify.PAY_TYPE.BUY_MANDUS_RIGHT_2)
            {
                mandu += 100;
            }
            else if (PluyginNotify.instance.payType == PluyginNotify.PAY_TYPE.BUY_MANDUS_LEFT_2 || PluyginNotify.instance.payType == PluyginNotify.PAY_TYPE.EXCHANGE_MANDU2)
            {
                mandu += 50;
            }
            Singleton<DataManager>.instance.SetIntData(DataKey.Mandu, mandu);
            Debug.Log("pay succes  add mandu: " + mandu);

            // Refreshes both the lobby and this panel's counters so the new totals show.
            Singleton<CommandManager>.instance.Excute(UILobbyPanel.LobbyPanelUpdate);
            UpdateCountInfo();
        }
        else
        {
            Debug.Log("pay fail");
        }
    }
}
