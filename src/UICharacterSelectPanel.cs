/*
 * Character selection screen. Awake_Init starts the title music, wires the character and OK
 * buttons and shows "joun" first. Each character click goes through SetInfo, which refreshes the
 * portrait, name, stats and OK label from the saved level. OkEvent then either moves on through
 * the DelayNextTutorialStart coroutine or, for a character with no saved level, starts a purchase
 * whose success path is PayResult. preSelectCharacterName, m_SelectChar and
 * m_strAnimationBaseString carry the current choice between these steps, while PlayAnimation,
 * PlayAttackAni and AnimationCompleted loop a run clip with a three-step attack combo and its
 * sounds.
 */
using UnityEngine;
using System.Collections;

using DRARITECGLOBAL_COMMON;

public class UICharacterSelectPanel : UIPanelBase {
    [SerializeField]
    public UISprite m_CharSprite;

    [SerializeField]
    public GameObject[] m_CharBtns;

    [SerializeField]
    public UISprite m_CharName;
    
    [SerializeField]
    public UILabel m_Infolabel;

    [SerializeField]
    public GameObject m_OkBtn;

    [SerializeField]
    public GameObject m_MaskBtn;

    // For Play animation...;
    public GameObject AnimatorRoot;

    public UILabel okBtnLabel;
    /// <summary>
    /// Lower-case sprite base name set by SetInfo. It builds the portrait, clip and voice names and
    /// decides between punch and sword sounds.
    /// </summary>
    private string m_strAnimationBaseString;
	
	/// <summary>
	/// Enum value parsed from the selected name. Its integer value decides in SetInfo whether the
	/// character is purchasable.
	/// </summary>
	private DRARITECGLOBAL_COMMON.PlayerCharacterType m_SelectChar;

    /// <summary>
    /// Index 0 marks a run clip for PlayAnimation. Index 1 is a format filled with the attack step,
    /// giving "Attack1" to "Attack3".
    /// </summary>
    string[] m_strAction = {"Run", "Attack{0}"};

    public UISpriteAnimation m_AnimatorCharacter;
    public UISpriteAnimation m_AnimatorCharacterWeapon;
    
    /// <summary>
    /// Name of the current selection as passed to SetInfo, for example "joun". OkEvent and
    /// PayResult compare it with enum names, it forms the level key, and PlayAnimation looks up the
    /// AnimatorRoot child with this name.
    /// </summary>
    private string preSelectCharacterName = string.Empty;

    public override void Awake_Init ()
    {
        base.Awake_Init();
		Immortal<AudioManager>.instance.StopBGM();
        Immortal<AudioManager>.instance.PlayBGM("Title_Intro", "Title_Loop", false);
        
        UIEventListener.setButtonFunction(m_CharBtns, CharBtnClickEvent);
        UIEventListener.SetOnClickEvent(m_OkBtn, OkEvent);

        // Marks the first character button as the starting toggle so a selection is visible before
        // any click; the info shown next is for "joun".
        UIToggle toggle = m_CharBtns[0].GetComponent<UIToggle>();
        if(toggle)
            toggle.startsActive = true;
        SetInfo("joun");

        m_MaskBtn.SetActive(false);

        // The "JoUn" spelling matches the first branch of CharacterChangeRunAnimation. Nothing
        // changes if the body prefix already contains it.
        CharacterChangeRunAnimation("JoUn");

        // 이 곳에서 처음으로 정보를 생성하기 때문에 씬로딩 시점에 초기 사용자 데이터  생성
        Singleton<DataManager>.instance.SaveData(DataKey.IfFirstEnter, 1);
        
    }

    
    void Start()
    {
        //펑션을 직접 게임오브젝트에 할 경우 한국어 지원 문제로 string으로 하는등 번거로운 일이 발생하기 때문에 지역 클래스에 접근시켜 함수를 변경한다.
        PluyginNotify.instance.target = this;
		
		Singleton<Platform>.instance.SDKlogin();
    }


    /// <summary>
    /// Picks an equipment entry by name, and any name other than "JoUn" or "Kuwanwoo" takes the
    /// third id. Atlases are swapped only when the body prefix does not already contain the name,
    /// and that check is case-sensitive. For "JoUn" the atlas loads from NGUICharAtlasPath +
    /// "JoUnCharacter_Atlas" and the body prefix becomes "JoUn_Run".
    /// </summary>
    public void CharacterChangeRunAnimation(string charname)
    {
        EquipItemInfo info;
        if(charname == "JoUn")
        {
            info = Singleton<DataManager>.instance.GetEquipItemInfo(4010008, 10);
        }else if(charname == "Kuwanwoo")
        {
            info = Singleton<DataManager>.instance.GetEquipItemInfo(4020008, 10);
        }else
        {
            info = Singleton<DataManager>.instance.GetEquipItemInfo(4030008, 10);
        }
        string prefabName = charname;

        if(m_AnimatorCharacter.namePrefix.Contains(prefabName) == false)
        {
            UIAtlas atlas = Resources.Load(string.Format("{0}{1}Character_Atlas", NGUIResourcesPath.NGUICharAtlasPath, prefabName), typeof(UIAtlas)) as UIAtlas;
            // Body and weapon share one atlas, so both sprites switch together before the prefixes
            // change.
            m_AnimatorCharacter.Sprite.atlas = atlas;
            m_AnimatorCharacterWeapon.Sprite.atlas = atlas;

            m_AnimatorCharacter.namePrefix = string.Format("{0}_Run", prefabName);

            // This only runs on an atlas change, so reselecting the same character leaves the
            // running animation untouched.
            WeaponChangeRunAnimation(charname, info);
        }
    }


    /// <summary>
    /// The weapon prefix joins name, item name and "_Run". Resetting both animations afterwards
    /// restarts them together so body and weapon frames line up.
    /// </summary>
    void WeaponChangeRunAnimation(string charname, EquipItemInfo info)
    {
        m_AnimatorCharacterWeapon.namePrefix = string.Format("{0}{1}_Run", charname, info.name);
        m_AnimatorCharacter.Reset();
        m_AnimatorCharacterWeapon.Reset();
    }

    /// <summary>
    /// Seeds a character's saved level, 6 for jangbi and 5 for every other type. It then equips the
    /// default weapon under DataKey.EquipWeaponID formatted with the type name.
    /// </summary>
    void AddChar(DataManager manager, EquipItemManager eManager, PlayerCharacterType type)
    {
        if(type == PlayerCharacterType.jangbi)
        {
            manager.SaveData(string.Format(DataKey.Level, type.ToString()), 6);
        }else
        {
            manager.SaveData(string.Format(DataKey.Level, type.ToString()), 5);
        }
        eManager.SetDefaltEquipItem(equipitemType.Weapon, 
            string.Format(DataKey.EquipWeaponID, type.ToString()), type);
    }

    void CharBtnClickEvent(GameObject go)
    {
        SetInfo(go.name);
    }

    /// <summary>
    /// Refreshes every part of the panel for one character name. The name must match a
    /// PlayerCharacterType member, since it is parsed with StringToEnum.
    /// </summary>
    void SetInfo(string name)
    {
        // Both branches store name, so after this block preSelectCharacterName always equals name.
        if(preSelectCharacterName == string.Empty)
        {
            preSelectCharacterName = name;
        }else if(preSelectCharacterName != name)
        {
            preSelectCharacterName = name;
        }

        // Only "joun" sets the OK label here; for characters past index 1 the branches below set
        // it.
        if(name == "joun")
        {
            okBtnLabel.text = Singleton<DataManager>.instance.GetText(13100010);
        } // 게임 시작 버튼

        // Stops an attack scheduled by PlayAnimation so a previous character's combo does not
        // start after switching.
        CancelInvoke("PlayAttackAni");

        m_SelectChar = UtilManager.StringToEnum<PlayerCharacterType>(name);

        // For example, a sprite name "Abc" gives base "abc", portrait "illust_large_abc" and clips
        // such as "abc_Run".
        m_strAnimationBaseString = Singleton<PlayerAccountManager>.instance.SelectSpriteName(m_SelectChar).ToLower();

        DataManager manager = Singleton<DataManager>.instance;
        
		string selectName = Singleton<PlayerAccountManager>.instance.SelectSpriteName(m_SelectChar);
        // Passes the sprite name before lower-casing, since CharacterChangeRunAnimation compares
        // case-sensitively.
        CharacterChangeRunAnimation(selectName);

        // Enum order matters: values above 1 are treated as purchasable. The integer also fills
        // the description key, so index 2 reads text "13020002".
        int index = (int)m_SelectChar;
        
        m_CharSprite.spriteName = string.Format("illust_large_{0}", m_strAnimationBaseString);
        m_CharName.spriteName = string.Format("name_{0}", name);

        // Saved level under DataKey.Level formatted with the name. A value of 0 means no level is
        // stored, which for index > 1 means the character is not yet bought.
        int level = manager.GetIntData(string.Format(DataKey.Level, name));

        PCStat stat;

        if(level > 0)
        {
            stat = Singleton<DrariTecStatTable>.instance.GETPCInfo(UtilManager.StringToEnum<PlayerCharacterType>(name), level);
        }else
        {
            // Without a saved level, the stats shown are those of level 2, the level PayResult
            // grants after purchase.
            stat = Singleton<DrariTecStatTable>.instance.GETPCInfo(UtilManager.StringToEnum<PlayerCharacterType>(name), 2);
        }

        // Reset first so the mask stays on only for a purchasable character during the first run.
        m_MaskBtn.SetActive(false);

        if(index > 1)
        {
            if(Singleton<DataManager>.instance.GetIntData(DataKey.NewAllGameInfoOnlyOnceInit) == 0)
            {
                // While NewAllGameInfoOnlyOnceInit is still 0, OkEvent ignores every choice except
                // "joun", and this mask is shown for the purchasable ones.
                m_MaskBtn.SetActive(true);
            }

            if(level > 0)
            {
                m_Infolabel.text = string.Format(Singleton<DataManager>.instance.GetText(13100012), stat.damage1, stat.health, stat.mana, Singleton<DataManager>.instance.GetText(string.Format("130{0}0002", index)));
                okBtnLabel.text = Singleton<DataManager>.instance.GetText(13100010);
            }else
            {
                // Index 2 shows the price_guanyu amount and any later index shows price_zhangfei,
                // each with a yuan suffix. The OK label switches to text 13100011.
                if(index == 2)
                {
                    m_Infolabel.text = string.Format(Singleton<DataManager>.instance.GetText(13100016), stat.damage1, stat.health, stat.mana, 
                       Singleton<DataManager>.instance.GetText(string.Format("130{0}0002", index)),
					   Singleton<Platform>.instance.price_guanyu + "元");				// 관우 
                       
                }else{
                    m_Infolabel.text = string.Format(Singleton<DataManager>.instance.GetText(13100016), stat.damage1, stat.health, stat.mana, 
                       Singleton<DataManager>.instance.GetText(string.Format("130{0}0002", index)), 
					   Singleton<Platform>.instance.price_zhangfei + "元");				// 장비
                }
                okBtnLabel.text = Singleton<DataManager>.instance.GetText(13100011);
            }
        }
        else
        {
            // Characters at index 0 and 1 get the plain stat text without a price.
            m_Infolabel.text = string.Format(Singleton<DataManager>.instance.GetText(13100012), stat.damage1, stat.health, stat.mana,
                Singleton<DataManager>.instance.GetText(string.Format("130{0}0002", index)));
        }
    }
    
    /// <summary>
    /// Builds body and weapon clip names from the base name; base "abc" with "Attack2" gives
    /// "abc_Attack2" and "abcWeapon_Attack2". A run clip also schedules PlayAttackAni half a second
    /// later. The body animator is the AnimatorRoot child named preSelectCharacterName and the
    /// weapon animator is its first child. AnimationCompleted is attached again on each play to
    /// continue the combo.
    /// </summary>
    void PlayAnimation(string action)
    {
		// Run중이면 0.5초 후에 Attack으로 재생
        if(action.Contains(m_strAction[0]))
        {
            Invoke("PlayAttackAni", 0.5f);
        }

        string animtionName = string.Format("{0}_{1}", m_strAnimationBaseString, action);
        string animtionWeaponName = string.Format("{0}Weapon_{1}", m_strAnimationBaseString, action);

        if(AnimatorRoot != null)
        {
            // 애니메이션 주인으로 바꿔줌
            tk2dSpriteAnimator animator = AnimatorRoot.transform.FindChild(preSelectCharacterName).GetComponent<tk2dSpriteAnimator>();
            tk2dSpriteAnimator animatorWeapon = animator.transform.GetChild(0).GetComponent<tk2dSpriteAnimator>();
                    
            animator.Play(animtionName);
            animatorWeapon.Play(animtionWeaponName);
            animator.AnimationCompleted = AnimationCompleted;
        }
    }
    
    /// <summary>
    /// Opens the combo with hit sound 1 and voice 1, punch for jangbi and sword otherwise, then
    /// plays "Attack1".
    /// </summary>
    void PlayAttackAni()
    {
        if(m_strAnimationBaseString == "jangbi")
        {
            Immortal<AudioManager>.instance.PlaySound(string.Format("Punch0{0}", 1), false);
        }else
        {
            Immortal<AudioManager>.instance.PlaySound(string.Format("Sword0{0}", 1), false);

        }

        Immortal<AudioManager>.instance.PlaySound(string.Format("{0}Voice0{1}", m_strAnimationBaseString, 1), false);
        PlayAnimation(string.Format(m_strAction[1], 1));
    }

    void AnimationCompleted(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip)
    {
        // Reads the clip name's last character as the step, so "abc_Attack1" gives 2. A name
        // ending in a letter, such as a run clip, gives a value above 3.
        int nextAttack = clip.name[clip.name.Length-1] - '0' + 1;

        // After the third attack, or any non-numbered clip, the run clip plays again and schedules
        // the next combo.
        if(nextAttack > 3)
        {
            PlayAnimation(m_strAction[0]);
        }else
        {
            // Attack 2 uses sound 1 and attack 3 uses sound 2 for sword and voice. Punch sounds
            // use the attack number itself.
            int soundNumber = 0;

            if(nextAttack == 2)
            {
                soundNumber = 1;
            }else
            {
                soundNumber = 2;
            }
            
            if(m_strAnimationBaseString == "jangbi")
            {

                Immortal<AudioManager>.instance.PlaySound(string.Format("Punch0{0}", nextAttack), false);
            }else
            {
                Immortal<AudioManager>.instance.PlaySound(string.Format("Sword0{0}", soundNumber), false);
            }

            Immortal<AudioManager>.instance.PlaySound(string.Format("{0}Voice0{1}", m_strAnimationBaseString, soundNumber), false);
            PlayAnimation(string.Format(m_strAction[1], nextAttack));
        }
    }


    /// <summary>
    /// "joun" always proceeds. Other characters proceed only once NewAllGameInfoOnlyOnceInit is 1:
    /// they start directly when a level is saved, or begin a purchase when it is 0.
    /// </summary>
    void OkEvent(GameObject go)
    {
        if(preSelectCharacterName == "joun")
        {
            Singleton<PlayerAccountManager>.instance.selectChar = m_SelectChar;

            // For "joun" on the first run, marks character selection done and starts from chapter
            // 0, stage 1.
            if(Singleton<DataManager>.instance.GetIntData(DRARITECGLOBAL_COMMON.DataKey.NewAllGameInfoOnlyOnceInit) == 0)
            {
                Singleton<DataManager>.instance.SaveData(DRARITECGLOBAL_COMMON.TutorialKey.CharacterSelectComplete, 1);

                Singleton<DataManager>.instance.Chapter = 0;
                Singleton<DataManager>.instance.Stage = 1;
            }
            
            // Hands off to DelayNextTutorialStart, which waits 0.2 s before changing state.
            StartCoroutine("DelayNextTutorialStart");
        }else
        {
            if(Singleton<DataManager>.instance.GetIntData(DRARITECGLOBAL_COMMON.DataKey.NewAllGameInfoOnlyOnceInit) == 1)
            {
                Singleton<DataManager>.instance.SaveData(DRARITECGLOBAL_COMMON.TutorialKey.CharacterSelectComplete, 1);

                string curPlayerType = UtilManager.EnumToString(Singleton<PlayerAccountManager>.instance.selectChar);
                
                int value = Singleton<DataManager>.instance.GetIntData(string.Format(DataKey.Level, preSelectCharacterName));
                string valueStr = string.Format("{0}", value);
                
                if(value == 0)
                {
                    // Makes this panel the notify target and picks a pay type for kuwan or jangbi.
                    // Any other name leaves payType as it was.
                    PluyginNotify.instance.target = this;

                    if(preSelectCharacterName == PlayerCharacterType.kuwan.ToString())
                    {
                        PluyginNotify.instance.payType = PluyginNotify.PAY_TYPE.BUY_CHAR_GUANYU_SELECT; 
                    }
                    else if(preSelectCharacterName == PlayerCharacterType.jangbi.ToString())
                    {
                        PluyginNotify.instance.payType = PluyginNotify.PAY_TYPE.BUY_CHAR_ZHANGFEI_SELECT; 
                    }
                            
                    // With pay_debug, the purchase counts as successful at once and the popup is
                    // skipped.
                    if (Singleton<Platform>.instance.pay_debug) {
                        PayResult(true);
                    }
                    else
                    {
                        // Shows a two-button popup titled with text 13000076 whose body asks to
                        // buy the selected character at its configured price. Only OK gets a
                        // handler, AcceptBuy.
                        UIPanelBase popup = Immortal<UIManager>.instance.ShowPanel(UI_PANEL.POPUP_PANEL, false, false);
                        DataManager dataMan = Singleton<DataManager>.instance;

                        if(popup)
                        {
                                string visualText = string.Empty;
                                string explanText = string.Empty;
                                
                                // m_SelectChar was parsed by SetInfo from the same name as
                                // preSelectCharacterName.
                                if(UtilManager.EnumToString(m_SelectChar) == PlayerCharacterType.jangbi.ToString())
                                {
                                    visualText = "张飞";
                                    explanText = "购买花费钻石" + Singleton<Platform>.instance.price_zhangfei + "枚，需充值" + Singleton<Platform>.instance.price_zhangfei + "元。要购买张飞吗？";
                                }else if(UtilManager.EnumToString(m_SelectChar) == PlayerCharacterType.joun.ToString())
                                {
                                    visualText = "赵云";
                                    explanText = "要购买赵云吗?";  
                                }else if(UtilManager.EnumToString(m_SelectChar) == PlayerCharacterType.kuwan.ToString())
                                {
                                    visualText = "关羽";
                                    explanText = "购买花费钻石" + Singleton<Platform>.instance.price_guanyu + "枚，需充值" + Singleton<Platform>.instance.price_guanyu + "元。要购买关羽吗？";
                                }
                      
                                (popup as UIPopUpPanel).SetData(UIPopUpPanel.PopUpType.None, AcceptBuy, null, dataMan.GetText(13000076),explanText);
                        }

                    }
                    
                }else
                {
                    // The character already has a saved level, so it is selected and the flow
                    // continues without payment.
                    Singleton<PlayerAccountManager>.instance.selectChar = m_SelectChar;
                    StartCoroutine("DelayNextTutorialStart");
                }
            }
        }
    }

    /// <summary>
    /// OK handler of the purchase popup. It only requests the SMS payment; the outcome is handled
    /// in PayResult.
    /// </summary>
    void AcceptBuy(GameObject go)
    {

		Singleton<Platform>.instance.smsPay("购买角色", "购买角色", string.Empty, string.Empty);
    }

    /// <summary>
    /// On success, grants armor and treasure ids under literal keys for jangbi or, for any other
    /// name, kuwan. It then saves level 2 so SetInfo treats the character as owned, selects it and
    /// continues. On failure it only logs.
    /// </summary>
    public void PayResult(bool result)
    {
        if(result)
        {
			Debug.Log("购买角色成功");
			Debug.Log("pay succes");

            if(preSelectCharacterName == PlayerCharacterType.jangbi.ToString())
            {
                Singleton<DataManager>.instance.SaveData("Equip_Armorjangbi_ID", 5000006);
                Singleton<DataManager>.instance.SaveData("Equip_Treasurejangbi_ID", 6000012);
            }else
            {
                Singleton<DataManager>.instance.SaveData("Equip_Armorkuwan_ID", 5000006);
                Singleton<DataManager>.instance.SaveData("Equip_Treasurekuwan_ID", 6000012);
            }

            Singleton<DataManager>.instance.SaveData(string.Format(DataKey.Level, preSelectCharacterName),2);
            
            Singleton<PlayerAccountManager>.instance.selectChar = m_SelectChar;

            StartCoroutine("DelayNextTutorialStart");
        }else
        {
            Debug.Log("购买装备失败");
            Debug.Log("pay fail");
        }
        
    }
    
    /// <summary>
    /// Waits 0.2 s. On the first run it sets chapter 0, stage 1 and the NewAllGameInfoOnlyOnceInit
    /// flag, then raises FIRSTEVENT when the platform tutorial is on or NEXT when it is off. Later
    /// runs always raise NEXT.
    /// </summary>
    IEnumerator DelayNextTutorialStart()
    {
        yield return new WaitForSeconds(0.2f);
        if(Singleton<DataManager>.instance.GetIntData(DataKey.NewAllGameInfoOnlyOnceInit) == 0)
        {
            Singleton<DataManager>.instance.Chapter = 0;
            Singleton<DataManager>.instance.Stage = 1;
            // Setting this flag is what later lets OkEvent accept characters other than "joun" and
            // stops SetInfo showing the mask.
            Singleton<DataManager>.instance.SaveData(DataKey.NewAllGameInfoOnlyOnceInit, 1);
            if(Singleton<Platform>.instance.tutorial)
            {
                Immortal<UIStateManager>.instance.ActionEvent(UIStateManager.UI_ACTION.ACTION_FIRSTEVENT);
            }else if(!Singleton<Platform>.instance.tutorial)
            {
                Immortal<UIStateManager>.instance.ActionEvent(UIStateManager.UI_ACTION.ACTION_NEXT);
            }
        }else{
            Immortal<UIStateManager>.instance.ActionEvent(UIStateManager.UI_ACTION.ACTION_NEXT);
        }
        
    }

    /// <summary>
    /// Destroys every animator under AnimatorRoot, inactive ones included, except those on objects
    /// named "base".
    /// </summary>
    public void DestroyPlayer()
    {
        System.GC.Collect();
        Resources.UnloadUnusedAssets();  
        tk2dSpriteAnimator[] animators = AnimatorRoot.GetComponentsInChildren<tk2dSpriteAnimator>(true);
        int count = animators.Length;

        for(int i = 0; i < count; i++)
        {
            if(animators[i].transform.name != "base")
            {    
                // Destroy takes effect only at the end of the frame, so detaching first removes
                // the object from AnimatorRoot's children immediately.
                animators[i].transform.parent = null;
                Destroy(animators[i].gameObject);
            }
        }
    }

    public override void OnDestroy()
    {

        base.OnDestroy();
    }
}
