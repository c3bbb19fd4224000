/*
 * Runs a new-player guide. In the lobby it walks the player through buying, equipping and
 * strengthening armor, then strengthening a weapon and a treasure, with stage starts in between.
 * In battle it pauses play to show hint text. NextStep picks the next button from the stored step
 * type plus the in-memory step. SetTutorialGuidStep copies that button onto a shade panel with a
 * finger; tapping the copy runs the real button's handler, removes the shade and calls NextStep
 * again. In battle, DTankTutorialNext and Update move a separate step forward on calls and taps,
 * and ControlGame pauses through Time.timeScale and switches the battle buttons.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Everything is static except Update and WaitFireJump, so tutorial state is shared by all
/// instances, while battle tap handling only runs when an instance of this component is active in
/// the scene.
/// </summary>
public class Tutorial_Equipment : MonoBehaviour
{
    static float IntervalTime = 1.0f;  //设置一个界面中多次调用的间隔时间
        
    /// <summary>
    /// The step is kept only in memory, so each session starts again at None; that is why NextStep
    /// has None entries and the Break steps, which re-enter a stage partway through.
    /// </summary>
    public enum TutorialSteps
    {//每点击一下命名为一个tutorial，用来区分上下步操作
        None = 0
        //刚开始新手引导
        , Armor_1
        , Armor_2
        , Armor_3
        , Armor_4
        , Armor_5
        , Armor_6        
        , Armor_7 
        , Armor_8
        , Armor_9
        , Armor_10
        , Armor_11
        , Armor_12
        , Armor_13
        //进入强化角色的循环指引
        , Armor_Break_1
        , Armor_Break_2
      
        , Weapon_1          //武器
        , Weapon_2
        , Weapon_3
        , Weapon_4
        , Weapon_5
        , Weapon_6
        , Weapon_7
        , Weapon_8

        , Treasure_1           //宝物
        , Treasure_2
        , Treasure_3
        , Treasure_4      
        , Treasure_5
        , End

    }
    //引导步骤类型
    public enum TutorialStepTypes
    {
        /// <summary>
        /// These values are saved as ints under DataKey.TutorialStepType, so their order is part of
        /// the saved data. A stored 0 (None) is what NextStep treats as not started.
        /// </summary>
        None = 0
        , Armor_Buy        //引导购买装备1    
        , Armor_Equip    //引导装备装备2
        , Armor_Strengthen  //引导强化装备3
        , Armor_Start       //引导开始战斗4

        , Weapon_Strengthen   //升级武器
        , Weapon_Start         //武器开战

        , Treasure_Strengthen   //升级宝物

        , End
    }

    /// <summary>
    /// This is a cache only: GetTutorialStepType overwrites it from storage on every call, so
    /// assigning it directly has no lasting effect on NextStep.
    /// </summary>
    public static TutorialStepTypes TutorialStepType;
    /// <summary>
    /// Never saved, so a new session begins at None and NextStep resumes at the start of the stored
    /// type's stage.
    /// </summary>
    public static TutorialSteps TutorialStep;

    /// <summary>
    /// Shade panel of the current guide. ReductionTutorialBtn destroys it, and with it the button
    /// copy, the fingers and any icon copies parented underneath.
    /// </summary>
    public static UIPanelBase background;
    /// <summary>
    /// Holds the most recent finger made by SetTutorialGuidStep or by a battle hint. NextStep
    /// rotates it right after a guide call, and ControlGame(true) destroys it.
    /// </summary>
    public static GameObject finger;
    /// <summary>
    /// Copy of the guided button, parented under background.
    /// </summary>
    public static GameObject btn;
    /// <summary>
    /// The real button whose click is replayed. There is one slot, so each SetTutorialGuidStep call
    /// replaces the previous target.
    /// </summary>
    static GameObject original_btn;
    static Vector3 btn_po;
    static int btn_depth;
    static Transform btn_parent;
    /// <summary>
    /// onClick of the real button, captured before cloning and invoked by BtnClickEvent with
    /// original_btn as its argument.
    /// </summary>
    static UIEventListener.VoidDelegate  btn_voidDelegate;


    /// <summary>
    /// Changes only the in-memory step; nothing is saved.
    /// </summary>
    public static void SetTutorialStep(TutorialSteps step)
    {
        TutorialStep = step;
    }
    public static TutorialSteps GetTutorialStep()
    {
        return TutorialStep;
    }

    /// <summary>
    /// Saves first, then updates the cache, so GetTutorialStepType returns this value later and
    /// also after a restart.
    /// </summary>
    public static void SetTutorialStepType(TutorialStepTypes type)
    {
        Singleton<DataManager>.instance.SaveData(DRARITECGLOBAL_COMMON.DataKey.TutorialStepType, (int)type);
        TutorialStepType = type;
    }
    public static TutorialStepTypes GetTutorialStepType()
    {
        // Reads storage every time instead of the cached field; a stored 0 gives None.
        TutorialStepType = (TutorialStepTypes)Singleton<DataManager>.instance.GetIntData(DRARITECGLOBAL_COMMON.DataKey.TutorialStepType);
        return TutorialStepType;
    }
   
    /// <summary>
    /// Builds one guide screen. space_po is the copy's local position on the shade panel, not on
    /// its old parent; for example, the lobby Armor button copy goes to (469.89, 58.4, 0) under the
    /// shade. The new finger is left in finger so callers can adjust it afterwards.
    /// </summary>
    public static void SetTutorialGuidStep(GameObject _btn,Vector3 space_po)   //步骤 ， 流程
    {
        //清除也这的所有游戏组建事件给一个克隆版，并给它加事件，再销毁它
        btn_voidDelegate = UIEventListener.Get(_btn).onClick;     
        original_btn = _btn;
        // The copy starts at the real button's world position and rotation, and is then reparented
        // and moved to space_po below.
        btn = Instantiate(_btn, _btn.transform.position, _btn.transform.rotation) as GameObject;
        // Clicks on the copy go to BtnClickEvent, which forwards them to the real button.
        UIEventListener.SetOnClickEvent(btn, BtnClickEvent);

        //设置遮罩
        background = Immortal<UIManager>.instance.ShowPanel(UI_PANEL.PAY_SHADE, false, false);
        // The PAY_SHADE panel serves as the mask, and its Label and Label_text children are
        // destroyed. Both must exist, because Find returning null would throw here.
        Destroy(background.transform.Find("Label").gameObject);
        Destroy(background.transform.Find("Label_text").gameObject);

        //设置手指
        GameObject fingerPrefab = Resources.Load(DRARITECGLOBAL_COMMON.NGUIResourcesPath.NGUIPayPanelPath + "Finger", typeof(GameObject)) as GameObject;
        finger = Instantiate(fingerPrefab) as GameObject;

        btn.transform.parent = background.transform; //原本在lobby_ui
        btn.transform.localScale = new Vector3(1f, 1f, 1f);
        btn.transform.localPosition = space_po; //显示位置
        // Depth 1 is set only when the copy has a UISprite on its root object; other widgets keep
        // their depth.
        if (btn.GetComponent<UISprite>())  //深度
        {
            btn.GetComponent<UISprite>().depth = 1;
        }

        //手指
        finger.SetActive(true);
        // The finger is a child of the copy at its centre, so it goes away together with the
        // shade.
        finger.transform.parent = btn.transform;
        finger.transform.localPosition = Vector3.zero;
        finger.GetComponent<UISpriteAnimation>().isRealTIme = true;
      
    }

    /// <summary>
    /// Tears down the current guide screen and advances. If background is already gone, the
    /// teardown is skipped but NextStep still runs.
    /// </summary>
    static void ReductionTutorialBtn()
    {
        if (background != null)
        {
            Destroy(background.gameObject);
        }
        NextStep();
    }

    /// <summary>
    /// The real handler runs first, so any panel it opens synchronously is already current when
    /// NextStep checks curPanel.
    /// </summary>
    static void BtnClickEvent(GameObject go)
    {
        Debug.Log(go.name);
        //调用原始的回调
        btn_voidDelegate(original_btn);

        ReductionTutorialBtn();       
    }
 
    /// <summary>
    /// Works as one ordered if/else chain over step type and step. Branches keyed on the in-memory
    /// step come before the later type branches, so a step such as Armor_3 or Armor_9 still matches
    /// after the type has moved on. Each click advances one link. Links that only change the type
    /// call NextStep again to show the following guide at once. A return on the wrong panel leaves
    /// both values unchanged, so a later call retries the same link.
    /// </summary>
    public static void NextStep()
    {
        if (!Singleton<Platform>.instance.tutorial)  //判断是否为新手
        {
            return;
        }
        // On first run a stored 0 becomes Armor_Buy and is saved, so the chain below starts from a
        // real type.
        if (GetTutorialStepType() == TutorialStepTypes.None)
        {
            SetTutorialStepType(TutorialStepTypes.Armor_Buy);
        }
        #region 点击购买
        if (GetTutorialStepType() == TutorialStepTypes.Armor_Buy)
        {
            // Leaves everything unchanged while another panel is current; NextStep has to be
            // called again once the lobby is shown.
            if (Immortal<UIManager>.instance.curPanel != UI_PANEL.Lobby_PANEL)
            {
                return;
            }
            //引导步骤 1、2、3       //第一次 引导购买
            if (GetTutorialStep() == TutorialSteps.None)
            {
                SetTutorialStep(TutorialSteps.Armor_1);
                SetTutorialGuidStep(GameObject.Find("UILobbyPanel/PlayerInfo/CharacterInfo/Button/Armor"), new Vector3(469.89f, 58.4f, 0));
            }
            else if (GetTutorialStep() == TutorialSteps.Armor_1)
            {
                SetTutorialStep(TutorialSteps.Armor_2);
                SetTutorialGuidStep(GameObject.Find("Table/LobbyEquipBar/NoBuy/Buy"), new Vector3(-108.59f, 204.4f, 0));
            }
            else if (GetTutorialStep() == TutorialSteps.Armor_2) 
            {
                SetTutorialStep(TutorialSteps.Armor_3);
                SetTutorialGuidStep(GameObject.Find("UIPopUpPanel/TweenScaleRoot/Button/Ok"), new Vector3(133.2f, -111.4f, 0));
            }
            else if (GetTutorialStep() == TutorialSteps.Armor_3) //如果第一个类型下引导之一结束     //按引导一流程，对引导二分配流程
            {
                SetTutorialStepType(TutorialStepTypes.Armor_Equip);//这样避免掉下一次进入游戏的第一点
                // The recursive call has type Armor_Equip and step Armor_3, so it lands in the
                // step Armor_3 branch below and guides the equip button straight away.
                NextStep();
            }
        }

        #endregion
        #region 点击装备
        else if (GetTutorialStep() == TutorialSteps.Armor_3)//引导二的“点击装备1”通过引导一传递
        {
            if (Immortal<UIManager>.instance.curPanel != UI_PANEL.Lobby_PANEL)  //当刚刚购买完就显示下个面板的话就return
            {
                return;
            }
            SetTutorialStep(TutorialSteps.Armor_4);//“点击装备”2
            SetTutorialGuidStep(GameObject.Find("Table/LobbyEquipBar/Button/EquipButton"), new Vector3(-108.59f, 204.4f, 0));
        }
        else if (GetTutorialStep() == TutorialSteps.Armor_4)
        {
            // Step Armor_4 is matched here before the Armor_Equip branch is tested. After moving
            // to Armor_5 and type Armor_Strengthen, the recursive call lands in the Armor_5 branch
            // and guides the equip bar.
            SetTutorialStep(TutorialSteps.Armor_5);
            SetTutorialStepType(TutorialStepTypes.Armor_Strengthen);
            //调入引导3
            NextStep();
        }
        #endregion
        #region 第二次强化
        else if (GetTutorialStepType() == TutorialStepTypes.Armor_Equip)//进入     
       {
           if (Immortal<UIManager>.instance.curPanel != UI_PANEL.Lobby_PANEL)
           {
               return;
           }
           // Reached with step None when a session starts with the equip stage saved.
           // Armor_Break_1 guides the lobby Armor button first, and the next click leads to the
           // same equip button as the first pass.
           if (GetTutorialStep() == TutorialSteps.None)
           {
               SetTutorialStep(TutorialSteps.Armor_Break_1);
               SetTutorialGuidStep(GameObject.Find("UILobbyPanel/PlayerInfo/CharacterInfo/Button/Armor"), new Vector3(469.89f, 58.4f, 0));
           }
           else if (GetTutorialStep() == TutorialSteps.Armor_Break_1)
           {
               SetTutorialStep(TutorialSteps.Armor_4);
               SetTutorialGuidStep(GameObject.Find("Table/LobbyEquipBar/Button/EquipButton"), new Vector3(-108.59f, 204.4f, 0));
           }
           else if (GetTutorialStep() == TutorialSteps.Armor_4)
           {
               SetTutorialStep(TutorialSteps.Armor_5);
               SetTutorialStepType(TutorialStepTypes.Armor_Strengthen);
               NextStep();
           }
       }
        #endregion
        #region 点击强化1
         //进入强化角色的循环指引3
        else if (GetTutorialStep() == TutorialSteps.Armor_5)
        {
            if (Immortal<UIManager>.instance.curPanel != UI_PANEL.Lobby_PANEL)
            {
                return;
            }
            
            // Guides the equip bar. The extra icon copy below sits next to the bar copy on the
            // shade with a second finger, and it is destroyed with the shade on the next click.
            SetTutorialStep(TutorialSteps.Armor_6);
            SetTutorialGuidStep(GameObject.Find("Table/LobbyEquipBar/Button/Bar"), new Vector3(-530.2f, 204.4f, 0));

            GameObject barIcon = GameObject.Find("Table/LobbyEquipBar/Sprite/icon");
            GameObject back_icon = Instantiate(barIcon) as GameObject;
            // Parented to the shade that SetTutorialGuidStep has just stored in background, so
            // this must come after that call.
            back_icon.transform.parent = background.transform;
            back_icon.transform.localPosition = new Vector3(-471.9f, 203.37f, 0);
            back_icon.transform.localScale = Vector3.one;

            GameObject fingerPrefab = Resources.Load(DRARITECGLOBAL_COMMON.NGUIResourcesPath.NGUIPayPanelPath + "Finger", typeof(GameObject)) as GameObject;
            // This is a local finger only; the static finger still refers to the one on the bar
            // copy.
            GameObject iconFinger = Instantiate(fingerPrefab) as GameObject;
            iconFinger.SetActive(true);
            iconFinger.transform.parent = back_icon.transform;
            iconFinger.transform.localPosition = Vector2.zero;
            iconFinger.transform.localScale = Vector3.one;
        }
        #endregion
        else if (GetTutorialStep() == TutorialSteps.Armor_6)//点击“强化”的按钮
        {
            if (Immortal<UIManager>.instance.curPanel != UI_PANEL.Lobby_PANEL)
            {
                return;
            }
            SetTutorialStep(TutorialSteps.Armor_7);
            SetTutorialGuidStep(GameObject.Find("UIEquipInfoPanel/TweenScaleRoot/Button/strengthen"), new Vector3(45f, -196.5f, 0));
        }
        else if (GetTutorialStep() == TutorialSteps.Armor_7)
        {
            if (Immortal<UIManager>.instance.curPanel != UI_PANEL.Lobby_PANEL)
            {
                return;
            }
            SetTutorialStep(TutorialSteps.Armor_8);
            SetTutorialGuidStep(GameObject.Find("UICharacterLevelUpPanel/Window/Button/OK"), new Vector3(132.9f, -97.2f, 0));
        }
        else if (GetTutorialStep() == TutorialSteps.Armor_8)
        {
            // Moves to the battle-start stage. The recursive call has step Armor_9 and lands in
            // the Armor_9 branch, which guides the exit button of the equip info panel.
            SetTutorialStep(TutorialSteps.Armor_9);
            SetTutorialStepType(TutorialStepTypes.Armor_Start);
            NextStep();
        }
        else if (GetTutorialStepType() == TutorialStepTypes.Armor_Strengthen)
        {
            if (Immortal<UIManager>.instance.curPanel != UI_PANEL.Lobby_PANEL)
            {
                return;
            }

            //第二次
            if (GetTutorialStep() == TutorialSteps.None)
            {
                SetTutorialStep(TutorialSteps.Armor_Break_2);
                SetTutorialGuidStep(GameObject.Find("UILobbyPanel/PlayerInfo/CharacterInfo/Button/Armor"), new Vector3(469.89f, 58.4f, 0));
            }
            else if (GetTutorialStep() == TutorialSteps.Armor_Break_2)
            {
                // The same bar guide as the Armor_5 link, reached from the lobby Armor button
                // first.
                SetTutorialStep(TutorialSteps.Armor_6);
                SetTutorialGuidStep(GameObject.Find("Table/LobbyEquipBar/Button/Bar"), new Vector3(-530.2f, 204.4f, 0));

                GameObject barIcon = GameObject.Find("Table/LobbyEquipBar/Sprite/icon");
                GameObject back_icon = Instantiate(barIcon) as GameObject;
                back_icon.transform.parent = background.transform;
                back_icon.transform.localPosition = new Vector3(-471.9f, 203.37f, 0);
                back_icon.transform.localScale = Vector3.one;

                GameObject fingerPrefab = Resources.Load(DRARITECGLOBAL_COMMON.NGUIResourcesPath.NGUIPayPanelPath + "Finger", typeof(GameObject)) as GameObject;
                GameObject iconFinger = Instantiate(fingerPrefab) as GameObject;
                iconFinger.SetActive(true);
                iconFinger.transform.parent = back_icon.transform;
                iconFinger.transform.localPosition = Vector2.zero;
                iconFinger.transform.localScale = Vector3.one;
            }
            else if (GetTutorialStep() == TutorialSteps.Armor_6)
            {
                if (Immortal<UIManager>.instance.curPanel != UI_PANEL.Lobby_PANEL)
                {
                    return;
                }
                SetTutorialStep(TutorialSteps.Armor_7);
                SetTutorialGuidStep(GameObject.Find("UIEquipInfoPanel/TweenScaleRoot/Button/strengthen"), new Vector3(45f, -196.5f, 0));
            }
            else if (GetTutorialStep() == TutorialSteps.Armor_7)
            {
                if (Immortal<UIManager>.instance.curPanel != UI_PANEL.Lobby_PANEL)
                {
                    return;
                }
                SetTutorialStep(TutorialSteps.Armor_8);
                SetTutorialGuidStep(GameObject.Find("UICharacterLevelUpPanel/Window/Button/OK"), new Vector3(132.9f, -97.2f, 0));
            }
            else if (GetTutorialStep() == TutorialSteps.Armor_8)
            {
                SetTutorialStep(TutorialSteps.Armor_9);
                SetTutorialStepType(TutorialStepTypes.Armor_Start);
                NextStep();
            }
        }
        else if (GetTutorialStep() == TutorialSteps.Armor_9)
        {
            if (Immortal<UIManager>.instance.curPanel != UI_PANEL.Lobby_PANEL)
            {
                return;
            }
            SetTutorialStep(TutorialSteps.Armor_10);
            SetTutorialGuidStep(GameObject.Find("UIEquipInfoPanel/TweenScaleRoot/Button/BaseExit"), new Vector3(515.3f, 271.2f, 0));
        }
        else if (GetTutorialStep() == TutorialSteps.Armor_10)
        {
            if (Immortal<UIManager>.instance.curPanel != UI_PANEL.Lobby_PANEL)
            {
                return;
            }
            // Back to None so the recursive call falls through to the Armor_Start branch, whose
            // type was set at Armor_8, and guides the lobby Start button.
            SetTutorialStep(TutorialSteps.None);
            NextStep();
        }
        //引导开始战斗
        else if (GetTutorialStepType() == TutorialStepTypes.Armor_Start)
        {
            // Handles None, Armor_11 and Armor_12 in turn: Start in the lobby, then GameStart on
            // the stage-select panel, then the change of type.
            if (GetTutorialStep() == TutorialSteps.None)
            {
                if (Immortal<UIManager>.instance.curPanel != UI_PANEL.Lobby_PANEL)
                {
                    return;
                }
                SetTutorialStep(TutorialSteps.Armor_11);
                SetTutorialGuidStep(GameObject.Find("UILobbyPanel/PlayerInfo/OhterInfo/Button/Start"), new Vector3(285.2f, -261.4f, 0));
            }
            else if (GetTutorialStep() == TutorialSteps.Armor_11)
            {
                if (Immortal<UIManager>.instance.curPanel != UI_PANEL.STAGESELECT_PANEL)
                {
                    return;
                }
                SetTutorialStep(TutorialSteps.Armor_12);
                SetTutorialGuidStep(GameObject.Find("UIStageSelectPanel/Button/GameStart"), new Vector3(377.98f, -220.2f, 0));
            }
            else if (GetTutorialStep() == TutorialSteps.Armor_12)
            {
                // No recursion and no guide here. The step stays Armor_12 while the type moves on,
                // so the next NextStep call falls into the step Armor_12 branch below and guides
                // MainButton on the stage-select panel.
                SetTutorialStepType(TutorialStepTypes.Weapon_Strengthen);
            }
        }
        else if (GetTutorialStep() == TutorialSteps.Armor_12)
        {
            if (Immortal<UIManager>.instance.curPanel != UI_PANEL.STAGESELECT_PANEL)
            {
                return;
            }
            SetTutorialStep(TutorialSteps.Armor_13);
            SetTutorialGuidStep(GameObject.Find("UIStageSelectPanel/Button/MainButton"), new Vector3(-531.1f, 290.3f, 0));
            // Set after the guide call, because that call replaces finger with a new instance; the
            // 165.16 degree turn about z applies only to this finger.
            finger.transform.eulerAngles = new Vector3(0, 0, 165.16f);
        }
        else if (GetTutorialStep() == TutorialSteps.Armor_13)
        {
            // Back to None so the recursive call reaches the Weapon_Strengthen branch, which waits
            // for the lobby.
            SetTutorialStep(TutorialSteps.None);
            NextStep();
        }

        else if (GetTutorialStepType() == TutorialStepTypes.Weapon_Strengthen)
        {
            if (Immortal<UIManager>.instance.curPanel != UI_PANEL.Lobby_PANEL)
            {
                return;
            }
            if (GetTutorialStep() == TutorialSteps.None)
            {
                SetTutorialStep(TutorialSteps.Weapon_1);
                SetTutorialGuidStep(GameObject.Find("UILobbyPanel/PlayerInfo/CharacterInfo/Button/Weapon"), new Vector3(469.89f, 165.4f, 0));
                finger.transform.eulerAngles = new Vector3(0, 0, 165.16f);
            }
            else if (GetTutorialStep() == TutorialSteps.Weapon_1)
            {
                SetTutorialStep(TutorialSteps.Weapon_2);

                SetTutorialGuidStep(GameObject.Find("UILobbyPanel/ListView/ListBG/EquipList/Table/LobbyEquipBar/Button/Bar"), new Vector3(-530.2f, 204.4f, 0));

                GameObject barIcon = GameObject.Find("EquipList/Table/LobbyEquipBar/Sprite/icon");
                GameObject back_icon = Instantiate(barIcon) as GameObject;
                back_icon.transform.parent = background.transform;
                back_icon.transform.localPosition = new Vector3(-471.9f, 203.37f, 0);
                back_icon.transform.localScale = Vector3.one;

                GameObject fingerPrefab = Resources.Load(DRARITECGLOBAL_COMMON.NGUIResourcesPath.NGUIPayPanelPath + "Finger", typeof(GameObject)) as GameObject;
                GameObject iconFinger = Instantiate(fingerPrefab) as GameObject;
                iconFinger.SetActive(true);
                iconFinger.transform.parent = back_icon.transform;
                iconFinger.transform.localPosition = Vector2.zero;
                iconFinger.transform.localScale = Vector3.one;
            }
            else if (GetTutorialStep() == TutorialSteps.Weapon_2)
            {
                SetTutorialStep(TutorialSteps.Weapon_3);
                SetTutorialGuidStep(GameObject.Find("UIEquipInfoPanel/TweenScaleRoot/Button/strengthen"), new Vector3(45f, -196.5f, 0));
            }
            else if (GetTutorialStep() == TutorialSteps.Weapon_3)
            {
                SetTutorialStep(TutorialSteps.Weapon_4);
                SetTutorialGuidStep(GameObject.Find("UICharacterLevelUpPanel/Window/Button/OK"), new Vector3(132.9f, -97.2f, 0));
            }
            else if (GetTutorialStep() == TutorialSteps.Weapon_4)
            {
                // The step stays Weapon_4. The recursive call no longer matches the type branch
                // above and lands in the step Weapon_4 branch, which guides the exit button.
                SetTutorialStepType(TutorialStepTypes.Weapon_Start);
                NextStep();
            }
        }
        else if (GetTutorialStep() == TutorialSteps.Weapon_4)
        {
            if (Immortal<UIManager>.instance.curPanel != UI_PANEL.Lobby_PANEL)
            {
                return;
            }
            SetTutorialStep(TutorialSteps.Weapon_5);
            SetTutorialGuidStep(GameObject.Find("UIEquipInfoPanel/TweenScaleRoot/Button/BaseExit"), new Vector3(515.3f, 271.2f, 0));
        }
        else if (GetTutorialStep() == TutorialSteps.Weapon_5)
        {
            // Back to None so the recursive call reaches the Weapon_Start branch and guides the
            // lobby Start button.
            SetTutorialStep(TutorialSteps.None);
            NextStep();
        }
        //引导武器战斗
        else if (GetTutorialStepType() == TutorialStepTypes.Weapon_Start)
        {
            if (GetTutorialStep() == TutorialSteps.None)
            {
                if (Immortal<UIManager>.instance.curPanel != UI_PANEL.Lobby_PANEL)
                {
                    return;
                }
                SetTutorialStep(TutorialSteps.Weapon_6);
                SetTutorialGuidStep(GameObject.Find("UILobbyPanel/PlayerInfo/OhterInfo/Button/Start"), new Vector3(285.2f, -261.4f, 0));
            }
            else if (GetTutorialStep() == TutorialSteps.Weapon_6)
            {
                if (Immortal<UIManager>.instance.curPanel != UI_PANEL.STAGESELECT_PANEL)
                {
                    return;
                }
                SetTutorialStep(TutorialSteps.Weapon_7);
                SetTutorialGuidStep(GameObject.Find("UIStageSelectPanel/Button/GameStart"), new Vector3(377.98f, -220.2f, 0));
            }
            else if (GetTutorialStep() == TutorialSteps.Weapon_7)
            {
                // As with Armor_12, the type moves to Treasure_Strengthen while the step stays
                // Weapon_7, so the next call guides MainButton first.
                SetTutorialStepType(TutorialStepTypes.Treasure_Strengthen);
            }
        }

        else if (GetTutorialStep() == TutorialSteps.Weapon_7)
        {
            if (Immortal<UIManager>.instance.curPanel != UI_PANEL.STAGESELECT_PANEL)
            {
                return;
            }
            SetTutorialStep(TutorialSteps.Weapon_8);
            SetTutorialGuidStep(GameObject.Find("UIStageSelectPanel/Button/MainButton"), new Vector3(-531.1f, 290.3f, 0));
            finger.transform.eulerAngles = new Vector3(0, 0, 165.16f);
        }
        else if (GetTutorialStep() == TutorialSteps.Weapon_8)
        {
            // Unlike Armor_13 and Weapon_5, no recursive call follows; the treasure stage begins
            // on a later NextStep call.
            SetTutorialStep(TutorialSteps.None);
        }

        else if (GetTutorialStepType() == TutorialStepTypes.Treasure_Strengthen)
        {
            if (Immortal<UIManager>.instance.curPanel != UI_PANEL.Lobby_PANEL)
            {
                return;
            }
            if (GetTutorialStep() == TutorialSteps.None)
            {
                SetTutorialStep(TutorialSteps.Treasure_1);
                SetTutorialGuidStep(GameObject.Find("UILobbyPanel/PlayerInfo/CharacterInfo/Button/Treasure"), new Vector3(469.89f, -50.78f, 0));
            }
            else if (GetTutorialStep() == TutorialSteps.Treasure_1)
            {
                SetTutorialStep(TutorialSteps.Treasure_2);

                SetTutorialGuidStep(GameObject.Find("UILobbyPanel/ListView/ListBG/EquipList/Table/LobbyEquipBar/Button/Bar"), new Vector3(-530.2f, 204.4f, 0));

                GameObject barIcon = GameObject.Find("EquipList/Table/LobbyEquipBar/Sprite/icon");
                GameObject back_icon = Instantiate(barIcon) as GameObject;
                back_icon.transform.parent = background.transform;
                back_icon.transform.localPosition = new Vector3(-471.9f, 203.37f, 0);
                back_icon.transform.localScale = Vector3.one;

                GameObject fingerPrefab = Resources.Load(DRARITECGLOBAL_COMMON.NGUIResourcesPath.NGUIPayPanelPath + "Finger", typeof(GameObject)) as GameObject;
                GameObject iconFinger = Instantiate(fingerPrefab) as GameObject;
                iconFinger.SetActive(true);
                iconFinger.transform.parent = back_icon.transform;
                iconFinger.transform.localPosition = Vector2.zero;
                iconFinger.transform.localScale = Vector3.one;
            }
            else if (GetTutorialStep() == TutorialSteps.Treasure_2)
            {
                SetTutorialStep(TutorialSteps.Treasure_3);
                SetTutorialGuidStep(GameObject.Find("UICardInfoPanel/TweenScaleRoot/Button/strengthen"), new Vector3(57f, -196.5f, 0));
            }
            else if (GetTutorialStep() == TutorialSteps.Treasure_3)
            {
                SetTutorialStep(TutorialSteps.Treasure_4);
                SetTutorialGuidStep(GameObject.Find("UICharacterLevelUpPanel/Window/Button/OK"), new Vector3(132.9f, -144.2f, 0));
            }
            else if (GetTutorialStep() == TutorialSteps.Treasure_4)
            {
                // Type End is saved while the step stays Treasure_4, so the recursive call lands
                // in the step Treasure_4 branch and guides the card panel's exit button.
                SetTutorialStepType(TutorialStepTypes.End);
                NextStep();
            }
        }
        else if (GetTutorialStep() == TutorialSteps.Treasure_4)
        {
            if (Immortal<UIManager>.instance.curPanel != UI_PANEL.Lobby_PANEL)
            {
                return;
            }

            SetTutorialStep(TutorialSteps.Treasure_5);
            SetTutorialGuidStep(GameObject.Find("UICardInfoPanel/TweenScaleRoot/Button/BaseExit"), new Vector3(515.3f, 271.2f, 0));
        }
        else if (GetTutorialStep() == TutorialSteps.Treasure_5)
        {
            // With type End and step None no branch matches, so later NextStep calls do nothing;
            // the TutorialAllClear flag is saved as 1.
            SetTutorialStep(TutorialSteps.None);
            Singleton<DataManager>.instance.SaveData(DRARITECGLOBAL_COMMON.TutorialKey.TutorialAllClear, 1);
        }
    }
    #region 战斗内新手引导

    /// <summary>
    /// Order matters. Update advances some steps on a tap by comparing against these values. End is
    /// also written to storage as its number.
    /// </summary>
    public enum DTankTutorialSteps
    {
        /// <summary>
        /// DTankTutorialNext calls move HitPointText1, HitPoint1, 3, 5, 7 and 8, and FirePoint1
        /// forward. Taps in Update move HitPointText2, HitPoint2, 4, 6, 9 and 10, and FirePoint2
        /// and 4. WaitFireJump leaves FirePoint3. Update ignores taps in None.
        /// </summary>
        None = 0
       
        //霸气宣言前
        , HitPointText1
        , HitPointText2
        , HitPointText3

        , HitPoint1     //击打点1 第一次冲锋
        , HitPoint2
        , HitPoint3
        , HitPoint4
        , HitPoint5
        , HitPoint6
        , HitPoint7
        , HitPoint8
        , HitPoint9
        , HitPoint10  //战斗开始

        //毒雾  //霸气宣言后开始计时
        , FirePoint1
        , FirePoint2
        , FirePoint3
        , FirePoint4
        , FirePoint5

        , End
    }
    /// <summary>
    /// Static and shared with Update and WaitFireJump; it stays None until something sets a step.
    /// </summary>
    public static DTankTutorialSteps DTankTutorialStep;
    /// <summary>
    /// Each call handles one step, moves to the next and then waits. Most branches pause with
    /// ControlGame(false) and show a line asking for a tap, which Update turns into the following
    /// step. A call in any other step does nothing.
    /// </summary>
    public static void DTankTutorialNext()
    {
        //击打点
        if (DTankTutorialStep == DTankTutorialSteps.HitPointText1)
        {
            ControlGame(false);
            
            SetText("每个BOSS都有它的弱点，记得攻击它的弱点！！         点击继续");
            DTankTutorialStep = DTankTutorialSteps.HitPointText2;
           
        }
        else if (DTankTutorialStep == DTankTutorialSteps.HitPoint1)
        {
            
            ControlGame(false);
            SetText("BOSS会发动“冲锋攻击”。                                                 点击继续");
            DTankTutorialStep = DTankTutorialSteps.HitPoint2;
        }

        else if (DTankTutorialStep == DTankTutorialSteps.HitPoint3)
        {

            ControlGame(false);
            SetText("发动时颜色会改变,并出现准星。                                            点击继续");
            DTankTutorialStep = DTankTutorialSteps.HitPoint4;
        }
        else if (DTankTutorialStep == DTankTutorialSteps.HitPoint5)
        {
            ControlGame(false);
            SetText("在这个时机攻击准星！！会使怪物昏厥！！！                                    点击继续");
            DTankTutorialStep = DTankTutorialSteps.HitPoint6;
        }
        else if (DTankTutorialStep == DTankTutorialSteps.HitPoint7)
        {
            // No ControlGame(false) here: play is still paused from the HitPoint5 call, so only
            // the attack button is enabled again for the player to press.
            SetText("点击攻击键阻击BOSS！！！");


            GameObject attack = GameObject.Find("UIRoot/UICamera/UIMainGamePanel/Button/AttackButton");
            attack.GetComponent<UIButton>().isEnabled = true;

            GameObject fingerPrefab = Resources.Load(DRARITECGLOBAL_COMMON.NGUIResourcesPath.NGUIPayPanelPath + "Finger", typeof(GameObject)) as GameObject;
            // Stored in the shared finger field so that ControlGame(true) at HitPoint8 can destroy
            // it.
            Tutorial_Equipment.finger = Instantiate(fingerPrefab) as GameObject;
            Tutorial_Equipment.finger.transform.parent = attack.transform;
            Tutorial_Equipment.finger.SetActive(true);
            Tutorial_Equipment.finger.transform.localPosition = new Vector3(0, 0, 0);
            Tutorial_Equipment.finger.transform.localScale = Vector3.one;

            
            DTankTutorialStep = DTankTutorialSteps.HitPoint8;
        }
        else if (DTankTutorialStep == DTankTutorialSteps.HitPoint8)
        {
            // Resumes play, enables every button, hides the text and destroys the attack finger;
            // the tap at HitPoint9 then shows the fight text.
            ControlGame(true);
            DTankTutorialStep = DTankTutorialSteps.HitPoint9;
            
        }
        //火炮提示
        else if (DTankTutorialStep == DTankTutorialSteps.FirePoint1)
        {
            ControlGame(false);
            SetText("进行双跳，躲避喷火攻击！");

            // Only jump is enabled again after the pause, so that is the button the finger marks.
            GameObject Jump = GameObject.Find("UIRoot/UICamera/UIMainGamePanel/Button/JumpButton");
            Jump.GetComponent<UIButton>().isEnabled = true;
            

            GameObject fingerPrefab = Resources.Load(DRARITECGLOBAL_COMMON.NGUIResourcesPath.NGUIPayPanelPath + "Finger", typeof(GameObject)) as GameObject;
            Tutorial_Equipment.finger = Instantiate(fingerPrefab) as GameObject;
            Tutorial_Equipment.finger.transform.parent = Jump.transform;
            Tutorial_Equipment.finger.SetActive(true);
            Tutorial_Equipment.finger.transform.localPosition = new Vector3(0, 0, 0);
            Tutorial_Equipment.finger.transform.localScale = Vector3.one;


            DTankTutorialStep = DTankTutorialSteps.FirePoint2;
        }

    }

    #endregion


    #region 技能卡牌新手引导
    public enum CardTutorialSteps
    {
        /// <summary>
        /// Saved as an int under the string key CardTutorialStep, so the order of these values is
        /// stored data.
        /// </summary>
        None = 0
        , Start
        , point1
        , End
    }
    public static CardTutorialSteps CardTutorialStep;
    /// <summary>
    /// Saves first, then caches, in the same way as SetTutorialStepType.
    /// </summary>
    public static void SetCardTutorialStep(CardTutorialSteps step)
    {
        Singleton<DataManager>.instance.SaveData("CardTutorialStep", (int)step);
        Tutorial_Equipment.CardTutorialStep = step;
    }
    public static CardTutorialSteps GetCardTutorialStep()
    {
        Tutorial_Equipment.CardTutorialStep = (CardTutorialSteps)Singleton<DataManager>.instance.GetIntData("CardTutorialStep");
        return Tutorial_Equipment.CardTutorialStep;
    }

    /// <summary>
    /// Two calls complete this hint. At Start it pauses play and points at the super button; at
    /// point1 it resumes and marks End. In None or End it does nothing. Because the step is read
    /// from storage each time, a finished hint stays finished across sessions.
    /// </summary>
    public static void Card_AddHP()
    {
        if (Tutorial_Equipment.GetCardTutorialStep() == Tutorial_Equipment.CardTutorialSteps.Start)
        {
            ControlGame(false);
            SetText("点击技能键，使用卡牌技能！回复状态！！");

            GameObject Super = GameObject.Find("UIRoot/UICamera/UIMainGamePanel/Button/SuperButton");
            Super.GetComponent<UIButton>().isEnabled = true;

            GameObject fingerPrefab = Resources.Load(DRARITECGLOBAL_COMMON.NGUIResourcesPath.NGUIPayPanelPath + "Finger", typeof(GameObject)) as GameObject;
            Tutorial_Equipment.finger = Instantiate(fingerPrefab) as GameObject;
            Tutorial_Equipment.finger.transform.parent = Super.transform;
            Tutorial_Equipment.finger.SetActive(true);
            Tutorial_Equipment.finger.transform.localPosition = new Vector3(0, 0, 0);
            Tutorial_Equipment.finger.transform.localScale = Vector3.one;


            Tutorial_Equipment.SetCardTutorialStep(Tutorial_Equipment.CardTutorialSteps.point1);
        }
        else if (Tutorial_Equipment.GetCardTutorialStep() == Tutorial_Equipment.CardTutorialSteps.point1)
        {
            ControlGame(true);
            Tutorial_Equipment.SetCardTutorialStep(Tutorial_Equipment.CardTutorialSteps.End);
        }
    }
    #endregion


    /// <summary>
    /// Pauses or resumes battle by setting Time.timeScale to 0 or 1 and disabling or enabling all
    /// four battle buttons, found by full path each time. Resuming also hides HelpText and destroys
    /// finger if it still exists. Only SetText assigns HelpText, so SetText must have run before
    /// the first resume. Pausing leaves the text and the finger alone.
    /// </summary>
    static void ControlGame(bool if_go)
    {
        if (if_go)
        {
            Time.timeScale = 1;  //时间
            HelpText.SetActive(false);
            GameObject attack = GameObject.Find("UIRoot/UICamera/UIMainGamePanel/Button/AttackButton");
            attack.GetComponent<UIButton>().isEnabled = true;
            GameObject Jump = GameObject.Find("UIRoot/UICamera/UIMainGamePanel/Button/JumpButton");
            Jump.GetComponent<UIButton>().isEnabled = true;
            GameObject Skill = GameObject.Find("UIRoot/UICamera/UIMainGamePanel/Button/SkillButton");
            Skill.GetComponent<UIButton>().isEnabled = true;
            GameObject Super = GameObject.Find("UIRoot/UICamera/UIMainGamePanel/Button/SuperButton");
            Super.GetComponent<UIButton>().isEnabled = true;

            // Unity's object bool check is false for a destroyed object, so a finger that is
            // already gone is skipped.
            if (finger)
            {
                Destroy(finger);
            }
        }
        else
        {
            Time.timeScale = 0; //时间
            GameObject attack = GameObject.Find("UIRoot/UICamera/UIMainGamePanel/Button/AttackButton");
            attack.GetComponent<UIButton>().isEnabled = false;
            GameObject Jump = GameObject.Find("UIRoot/UICamera/UIMainGamePanel/Button/JumpButton");
            Jump.GetComponent<UIButton>().isEnabled = false;
            GameObject Skill = GameObject.Find("UIRoot/UICamera/UIMainGamePanel/Button/SkillButton");
            Skill.GetComponent<UIButton>().isEnabled = false;
            GameObject Super = GameObject.Find("UIRoot/UICamera/UIMainGamePanel/Button/SuperButton");
            Super.GetComponent<UIButton>().isEnabled = false;
        }

        
    }

    /// <summary>
    /// Cached on first use because GameObject.Find does not return inactive objects, and this label
    /// is deactivated between hints.
    /// </summary>
    static GameObject HelpText;
    static void SetText(string text)
    {
        if (HelpText == null)
        {
            HelpText = GameObject.Find("UIRoot/UICamera/UIMainGamePanel/HelpText");
            
        }
        // Activated before the text is written, so the hint shows even after ControlGame(true) or
        // Update has hidden the label.
        HelpText.SetActive(true);

        HelpText.GetComponent<UILabel>().text = text;
    }

    /// <summary>
    /// Handles only battle taps; lobby guides advance through BtnClickEvent instead. The branches
    /// form one chain, so one tap moves at most one step.
    /// </summary>
    void Update()
    {
        // A touch as it begins, or a new mouse click, counts as "tap to continue", so a touch that
        // is held advances only once.
        if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) || Input.GetMouseButtonDown(0)) //手指在屏幕上，或鼠标在点击，就为一个动态，防止冲突
        {
            if (DTankTutorialStep != DTankTutorialSteps.End)
            {
                //击打点
                if (DTankTutorialStep == DTankTutorialSteps.HitPointText2)
                {
                    // The tap after the first boss line only resumes play. HitPointText3 is not
                    // moved on by any branch here or in DTankTutorialNext.
                    DTankTutorialStep = DTankTutorialSteps.HitPointText3;
                    ControlGame(true);
                }
                else if (DTankTutorialStep == DTankTutorialSteps.HitPoint2)
                {
                    // Setting HitPoint3 before calling DTankTutorialNext makes that call show the
                    // next line; the same pattern produces HitPoint5 and HitPoint7.
                    DTankTutorialStep = DTankTutorialSteps.HitPoint3;
                    DTankTutorialNext();
                }
                else if (DTankTutorialStep == DTankTutorialSteps.HitPoint4)
                {
                    DTankTutorialStep = DTankTutorialSteps.HitPoint5;
                    DTankTutorialNext();
                }
                else if (DTankTutorialStep == DTankTutorialSteps.HitPoint6)
                {
                    DTankTutorialStep = DTankTutorialSteps.HitPoint7;
                    DTankTutorialNext();
                }
                else if (DTankTutorialStep == DTankTutorialSteps.HitPoint9)
                {
                    DTankTutorialStep = DTankTutorialSteps.HitPoint10;
                    SetText("现在战斗！打败了龙火车吧！！！");
                    // Enables all four buttons while play is already running from the HitPoint8
                    // resume.
                    Tutorial_Equipment.GrayAllButton(false);
                }
                else if (DTankTutorialStep == DTankTutorialSteps.HitPoint10)
                {
                    // Ends the hit-point hints without saving; only the FirePoint4 tap below
                    // stores End.
                    DTankTutorialStep = DTankTutorialSteps.End;
                    SetText(string.Empty);
                    HelpText.SetActive(false);
                }

                //火炮
                else if (DTankTutorialStep == DTankTutorialSteps.FirePoint2)
                {
                    // Resuming first keeps Time.timeScale at 1. WaitForSeconds counts scaled time
                    // and would never finish while paused.
                    ControlGame(true);

                    DTankTutorialStep = DTankTutorialSteps.FirePoint3;
                    SetText(string.Empty);
                    HelpText.SetActive(false);

                    //先让boss走完准备阶段然后再做引导
                    StartCoroutine(WaitFireJump(0.5f));
                }
                else if (DTankTutorialStep == DTankTutorialSteps.FirePoint4)
                {
                    ControlGame(true);
                    DTankTutorialStep = DTankTutorialSteps.End;
                    // It is stored so the battle hints are known to be finished.
                    Singleton<DataManager>.instance.SaveData(DRARITECGLOBAL_COMMON.DataKey.DTankTutorialSteps, (int)DTankTutorialSteps.End);
                }
            }
            

           
        }
    }

    /// <summary>
    /// Runs on this component, so it stops if the GameObject is deactivated or destroyed before the
    /// wait ends. After the wait it pauses again, leaves only jump enabled with a new finger on it,
    /// and sets FirePoint4 so the next tap resumes play.
    /// </summary>
    IEnumerator WaitFireJump(float waitTime)
    {
        yield return new WaitForSeconds (waitTime);
        
        ControlGame(false);

        GameObject jump = GameObject.Find("UIRoot/UICamera/UIMainGamePanel/Button/JumpButton");
        jump.GetComponent<UIButton>().isEnabled = true;

        GameObject fingerPrefab = Resources.Load(DRARITECGLOBAL_COMMON.NGUIResourcesPath.NGUIPayPanelPath + "Finger", typeof(GameObject)) as GameObject;
        finger = Instantiate(fingerPrefab) as GameObject;
        finger.transform.parent = jump.transform;
        finger.SetActive(true);
        finger.transform.localPosition = new Vector3(0, 0, 0);
        finger.transform.localScale = Vector3.one;

        DTankTutorialStep = DTankTutorialSteps.FirePoint4;
    }

    /// <summary>
    /// true disables all four battle buttons and false enables them. Unlike ControlGame, it leaves
    /// the time scale, text and finger unchanged, and it finds the buttons by a path starting at
    /// UIMainGamePanel.
    /// </summary>
    public static void GrayAllButton(bool isGray)
    {
        GameObject attack = GameObject.Find("UIMainGamePanel/Button/AttackButton");
        GameObject Jump = GameObject.Find("UIMainGamePanel/Button/JumpButton");
        GameObject Skill = GameObject.Find("UIMainGamePanel/Button/SkillButton");
        GameObject Super = GameObject.Find("UIMainGamePanel/Button/SuperButton");
        if (isGray)
        {
            attack.GetComponent<UIButton>().isEnabled = false;
            Jump.GetComponent<UIButton>().isEnabled = false;
            Skill.GetComponent<UIButton>().isEnabled = false;
            Super.GetComponent<UIButton>().isEnabled = false;
        }
        else
        {
            attack.GetComponent<UIButton>().isEnabled = true;
            Jump.GetComponent<UIButton>().isEnabled = true;
            Skill.GetComponent<UIButton>().isEnabled = true;
            Super.GetComponent<UIButton>().isEnabled = true;
        }
    }

}
