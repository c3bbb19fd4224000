/*
 * Receives payment and login results from outside as string messages and hands them to the game. A
 * payment result is a "status|price" text; PaySucceed splits it and then uses payType to pick
 * which component type `target` is cast to and told the outcome. Some coin and mandu purchases are
 * credited to saved data right here instead. Control_PayShade shows a blocking shade and starts a
 * once-per-second countdown. If the countdown runs out, WaitAndFail feeds a failure through the
 * same PaySucceed path. The single instance is created on first access if none exists and survives
 * scene loads.
 */
using UnityEngine;
using DRARITECGLOBAL_COMMON;
using UnityEngine.SocialPlatforms;
using JsonFx.Json;

public class PluyginNotify : MonoBehaviour
{
    /// <summary>
    /// Each value selects a branch in PaySucceed and so decides which component type `target` must
    /// be. Several values share one branch.
    /// </summary>
    public enum PAY_TYPE
    {
        NONE,
        BACK_TO_GAME,
        LEVEL_MAX,
        UNLOCK_STAGE,
        BUY_EQUIP,
        STRENGTHEN_EQUIP,
        BUY_CHAR_GUANYU_BUY,
        BUY_CHAR_GUANYU_SELECT,
        BUY_CHAR_ZHANGFEI_BUY,
        BUY_CHAR_ZHANGFEI_SELECT,
        BUY_CHARLEVEL,
        BUY_COINS_RIGHT_1,
        BUY_COINS_LEFT_1,
        BUY_COINS_RIGHT_2,
        BUY_COINS_LEFT_2,
        BUY_COINS_RIGHT_3,
        BUY_COINS_LEFT_3,
        BUY_MANDUS_RIGHT_1,
        BUY_MANDUS_LEFT_1,
        BUY_MANDUS_RIGHT_2,
        BUY_MANDUS_LEFT_2,
        BUY_MANDUS_RIGHT_3,
        BUY_MANDUS_LEFT_3,
        Buy_EQUIP_MAX,
        GUANYU_DISCOUNT,
        ZHANGFEI_DISCOUNT,
        EQUIPMENTS_DISCOUNT,
        EXCHANGE_MANDU1,
        EXCHANGE_MONEY1,
        EXCHANGE_MANDU2,
        EXCHANGE_MONEY2,
    }
    /// <summary>
    /// Read by PaySucceed to choose the handler. It is not reset after a result, so it keeps the
    /// last purchase type until a caller sets it again.
    /// </summary>
    public PAY_TYPE payType;
    //result
    public string ifPayok = string.Empty;// true/false
    /// <summary>
    /// Text after the first '|' of the last payment message. Here it is only logged.
    /// </summary>
    public string realPrice = string.Empty;//金额

    /// <summary>
    /// Component that receives the next payment result. PaySucceed sets it to null after handling a
    /// message, so each purchase needs a fresh assignment.
    /// </summary>
    public MonoBehaviour target;
    public string defaultid = "moyotest01";//暂时测试用ID


    #region SINGLETON

    protected static PluyginNotify _instance = null;
    /// <summary>
    /// On first use with no registered instance, a new GameObject gets this component. AddComponent
    /// runs Awake at once, and Awake stores the instance and marks it DontDestroyOnLoad before the
    /// getter returns it.
    /// </summary>
    public static PluyginNotify instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject pluyginNotifyObj = new GameObject("PluyginNotify");
                _instance = pluyginNotifyObj.AddComponent<PluyginNotify>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// A scene-placed instance registers itself only if none exists yet. Every instance, including
    /// any later duplicate, is kept alive across scene loads.
    /// </summary>
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;            
        }
        DontDestroyOnLoad(this.transform.gameObject);
    }

    #endregion

    /// <summary>
    /// 支付成功
    /// </summary>
    /// <param name="message">Message.</param>
    private void PaySucceed(string message)
    {
        Debug.LogError("message :" + message);
        // Hiding the shade also cancels the pending WaitAndFail countdown, so a real result that
        // arrives before the timeout stops the timeout.
        Control_PayShade(false);
        // A null or empty message changes nothing: the old result fields and `target` stay as they
        // were.
        if (!string.IsNullOrEmpty(message))
        {            
            // Example: "Succeed|6.00" gives ifPayok "Succeed" and realPrice "6.00". The timeout
            // sends "fail|0", which gives "fail" and "0".
            ifPayok = message.Split('|')[0];
            realPrice = message.Split('|')[1];
            Debug.LogError("pay_type:" + payType + "ifPayok :" + ifPayok + "  realPrice :" + realPrice);            
            // The result fields are still stored when there is no receiver; only the handler call
            // is skipped.
            if (target == null)
            {
                return;//target传空返回
            }
            // Each branch casts `target` with `as` to the type its payType expects and calls
            // PayResult with true only for "Succeed".
            if (payType == PAY_TYPE.BACK_TO_GAME || payType == PAY_TYPE.LEVEL_MAX)//回到游戏和升满等级
            {
                PCBehavior pcbehavior = target as PCBehavior;
                if (ifPayok == "Succeed")
                {
                    pcbehavior.PayResult(true);
                }
                else
                {
                    pcbehavior.PayResult(false);
                }
            }
            else if (payType == PAY_TYPE.UNLOCK_STAGE)//解锁关卡
            {
                UIStageButton stageBotton = target as UIStageButton;
                if (ifPayok == "Succeed")
                {
                    stageBotton.PayResult(true);
                }
                else
                {
                    stageBotton.PayResult(false);
                }
            }
            else if (payType == PAY_TYPE.BUY_EQUIP)//购买装备
            {
                UIEquipListBar equipbar = target as UIEquipListBar;
                if (ifPayok == "Succeed")
                {
                    equipbar.PayResult(true);
                }
                else
                {
                    equipbar.PayResult(false);
                }
            }
            else if (payType == PAY_TYPE.STRENGTHEN_EQUIP)//强化装备
            {
                UIEquipItemInfoPanel equipPanel = target as UIEquipItemInfoPanel;
                if (ifPayok == "Succeed")
                {
                    equipPanel.PayResult(true);
                }
                else
                {
                    equipPanel.PayResult(false);
                }
            }
            else if (payType == PAY_TYPE.BUY_CHAR_ZHANGFEI_BUY || payType == PAY_TYPE.BUY_CHAR_GUANYU_BUY)//购买张飞和关羽
            {
                UIBuyCharacterPanel buyCharacterPanel = target as UIBuyCharacterPanel;
                if (ifPayok == "Succeed")
                {
                    buyCharacterPanel.PayResult(true);
                }
                else
                {
                    buyCharacterPanel.PayResult(false);
                }
            }
            else if (payType == PAY_TYPE.BUY_CHAR_ZHANGFEI_SELECT || payType == PAY_TYPE.BUY_CHAR_GUANYU_SELECT)//选择关羽和张飞
            {
                UICharacterSelectPanel charCharactPanel = target as UICharacterSelectPanel;
                if (ifPayok == "Succeed")
                {
                    charCharactPanel.PayResult(true);
                }
                else
                {
                    charCharactPanel.PayResult(false);
                }
            }
            else if (payType == PAY_TYPE.BUY_CHARLEVEL)//购买角色等级
            {
                UICharacterLevelUpPanel charCharactPanel = target as UICharacterLevelUpPanel;
                if (ifPayok == "Succeed")
                {
                    charCharactPanel.PayResult(true);
                }
                else
                {
                    charCharactPanel.PayResult(false);
                }
            }
            else if (payType == PAY_TYPE.Buy_EQUIP_MAX)//购买满级装备
            {               
                // Max-level equipment results go to the stage select panel, not to an equipment
                // component.
                UIStageSelectPanel stagePanel = target as UIStageSelectPanel;
                if (ifPayok == "Succeed")
                {
                    stagePanel.PayResult(true);
                }
                else
                {
                    stagePanel.PayResult(false);
                }
            }
            else if (payType == PAY_TYPE.BUY_COINS_RIGHT_1 || payType == PAY_TYPE.BUY_COINS_LEFT_1 || payType == PAY_TYPE.EXCHANGE_MONEY1)//购买coin
            {
                UILobbyInfo lobInfo = target as UILobbyInfo;
                if (ifPayok == "Succeed")
                {
                    lobInfo.PayResult(true);
                }
                else
                {
                    lobInfo.PayResult(false);
                }
            }
            else if (payType == PAY_TYPE.BUY_COINS_RIGHT_2 || payType == PAY_TYPE.BUY_COINS_LEFT_2 || payType == PAY_TYPE.EXCHANGE_MONEY2)//购买coin
            {
                UIStageSelectPanel stagePanel = target as UIStageSelectPanel;
                if (ifPayok == "Succeed")
                {
                    stagePanel.PayResult(true);
                }
                else
                {
                    stagePanel.PayResult(false);
                }
            }
            else if (payType == PAY_TYPE.BUY_COINS_RIGHT_3 || payType == PAY_TYPE.BUY_COINS_LEFT_3)//购买coin
            {
                // For the third coin tier, success is credited here directly rather than through a
                // PayResult call. On failure it only logs.
                UIStageSelectPanel stagePanel = target as UIStageSelectPanel;
                if (ifPayok == "Succeed")
                {
                    // Example: with 200 saved coins, BUY_COINS_RIGHT_3 saves 200 +
                    // Common.MONEY_RIGHT, and BUY_COINS_LEFT_3 saves 200 + Common.MONEY_LEFT. The
                    // lobby update command then refreshes the display.
                    int count = Singleton<DataManager>.instance.GetIntData("Save_Coin");
                    if (PluyginNotify.instance.payType == PAY_TYPE.BUY_COINS_RIGHT_3)
                        count += DRARITECGLOBAL_COMMON.Common.MONEY_RIGHT;
                    else if(PluyginNotify.instance.payType == PAY_TYPE.BUY_COINS_LEFT_3)
                        count += DRARITECGLOBAL_COMMON.Common.MONEY_LEFT;
                    Singleton<DataManager>.instance.SetIntData("Save_Coin", count);
                    Singleton<CommandManager>.instance.Excute(UILobbyPanel.LobbyPanelUpdate);
                }
                else
                {
                    Debug.Log("pay fail");
                }
            }
            else if (payType == PAY_TYPE.BUY_MANDUS_RIGHT_1 || payType == PAY_TYPE.BUY_MANDUS_LEFT_1 || payType == PAY_TYPE.EXCHANGE_MANDU1)//购买
            {
                UILobbyInfo lobInfo = target as UILobbyInfo;
                
                if (ifPayok == "Succeed")
                {
                    lobInfo.PayResult(true);
                }
                else
                {
                    lobInfo.PayResult(false);
                }
            }
            else if (payType == PAY_TYPE.BUY_MANDUS_RIGHT_2 || payType == PAY_TYPE.BUY_MANDUS_LEFT_2 || payType == PAY_TYPE.EXCHANGE_MANDU2)//购买
            {
                UIStageSelectPanel stagePanel = target as UIStageSelectPanel;
                if (ifPayok == "Succeed")
                {
                    stagePanel.PayResult(true);
                }
                else
                {
                    stagePanel.PayResult(false);
                }
            }
            else if (payType == PAY_TYPE.BUY_MANDUS_RIGHT_3 || payType == PAY_TYPE.BUY_MANDUS_LEFT_3)
            {
                UIStageSelectPanel stagePanel = target as UIStageSelectPanel;
                if (ifPayok == "Succeed")
                {
                    // The third mandu tier adds fixed amounts: 100 for RIGHT_3 and 50 for LEFT_3.
                    // With 30 saved, RIGHT_3 saves 130.
                    int count = Singleton<DataManager>.instance.GetIntData("Save_Mandu");
                    if (PluyginNotify.instance.payType == PAY_TYPE.BUY_MANDUS_RIGHT_3)
                        count += 100;
                    else if (PluyginNotify.instance.payType == PAY_TYPE.BUY_MANDUS_LEFT_3)
                        count += 50;
                    
                    Singleton<DataManager>.instance.SetIntData("Save_Mandu", count);

                    // FindWithTag only finds active objects. If no stage select panel is active,
                    // only the lobby update runs.
                    GameObject go = GameObject.FindWithTag("StageSelectPanel");
                    if (go)
                    {
                        go.gameObject.GetComponent<UIStageSelectPanel>().UpdateCountInfo();
                    }
                    Singleton<CommandManager>.instance.Excute(UILobbyPanel.LobbyPanelUpdate);
                }
                else
                {
                    Debug.Log("pay fail");
                }
            }
            else if (payType == PAY_TYPE.GUANYU_DISCOUNT || payType == PAY_TYPE.ZHANGFEI_DISCOUNT)
            {
                UILobbyPanel lob = target as UILobbyPanel;
                if (ifPayok == "Succeed")
                {
                    lob.PayResult(true);
                }
                else
                {
                    lob.PayResult(false);
                }
            }
            else if (payType == PAY_TYPE.EQUIPMENTS_DISCOUNT)
            {
                // The receiver type depends on the current UI panel. On any panel other than the
                // lobby or stage select panel, no handler is called, but `target` is still cleared
                // below.
                if (Immortal<UIManager>.instance.curPanel == UI_PANEL.Lobby_PANEL)//home界面
                {
                    UILobbyPanel lob = target as UILobbyPanel;
                    if (ifPayok == "Succeed")
                    {
                        lob.PayResult(true);
                    }
                    else
                    {
                        lob.PayResult(false);
                    }
                }
                else if (Immortal<UIManager>.instance.curPanel == UI_PANEL.STAGESELECT_PANEL)//关卡界面
                {
                    UIStageSelectPanel stage = target as UIStageSelectPanel;
                    if (ifPayok == "Succeed")
                    {
                        stage.PayResult(true);
                    }
                    else
                    {
                        stage.PayResult(false);
                    }
                }
            }
            // Clearing the receiver keeps a later message, including a timeout failure, from
            // reaching a component from an earlier purchase.
            target = null;
            
        }
    }



    /// <summary>
    /// 游戏登录成功后调用，传回用户的ID
    /// </summary>
    /// <param name="message">用户的ID</param>
    private void LoginSucceed(string message)
    {
        // A non-empty ID marks the SDK as logged in (1). An empty one stores 0 and leaves the user
        // IDs untouched.
        if (message != string.Empty)
        {
            Singleton<DataManager>.instance.SaveData(DataKey.SDKifLogin, 1);
            // The first login ever, or a login with the same ID as the stored initial one, sets
            // Platform.userID to the DataKey.initUserID key text itself and stores the message as
            // both initial and current ID. Example: stored initial "A" and login "B" sets userID
            // "B" and current "B", and the initial stays "A". A later login "A" takes this first
            // branch.
            if (PlayerPrefs.GetString(DataKey.initUserID) == string.Empty || message == PlayerPrefs.GetString(DataKey.initUserID))
            {
                Platform.userID = DataKey.initUserID;
                PlayerPrefs.SetString(DataKey.initUserID, message);
                PlayerPrefs.SetString(DataKey.currentUserID, message);
            }
            else
            {
                Platform.userID = message;
                PlayerPrefs.SetString(DataKey.currentUserID, message);
            }
        }
        else
        {
            Singleton<DataManager>.instance.SaveData(DataKey.SDKifLogin, 0);
        }

    }

    /// <summary>
    /// Countdown length in seconds. It is copied into _wait_time each time the shade is shown or
    /// hidden.
    /// </summary>
    public float wait_time = 60.0f;
    /// <summary>
    /// Every call first cancels any running countdown and resets the remaining time. Showing
    /// replaces an existing shade with a new panel and starts WaitAndFail after 1 second, repeating
    /// every second.
    /// </summary>
    public void Control_PayShade(bool show)
    {
        this.CancelInvoke("WaitAndFail");
        _wait_time = wait_time;
        if (show)
        {
            if (pay_shade)
            {
                Destroy( pay_shade.gameObject );
            }
            pay_shade = Immortal<UIManager>.instance.ShowPanel(UI_PANEL.PAY_SHADE, false) as UIPanelBase;
            this.InvokeRepeating("WaitAndFail", 1, 1f);
        }
        else
        {
            if (!show && pay_shade)
            {
                Destroy(pay_shade.gameObject);
            }
        }
    }
    /// <summary>
    /// The shade panel currently shown, or null. WaitAndFail reads it on every tick.
    /// </summary>
    private UIPanelBase pay_shade;
    /// <summary>
    /// Seconds left before the payment is treated as failed.
    /// </summary>
    private float _wait_time;
    /// <summary>
    /// Runs once per second while the shade is up. With wait_time 60, the 60th tick reaches 0 and
    /// reports "fail|0". PaySucceed then hides the shade and cancels this repeat, so it stops.
    /// </summary>
    private void WaitAndFail()
    {
        _wait_time -= 1f;
        // Pushes the remaining seconds to the shade's UIPanel_PayShade so it can show the count.
        pay_shade.gameObject.GetComponent<UIPanel_PayShade>().time_counter(_wait_time);
        if (_wait_time <= 0)
        {
            PaySucceed("fail|0");
            target = null;
        }
    }





}
