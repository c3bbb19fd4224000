/*
 * Popup offering three equipment items for one combined price. Awake_Init picks the price label
 * colour from the platform's show_price flag and wires both buttons. SetData writes the price
 * text, stores the confirm callback and fills three display slots from DataManager, using the
 * first item as the weapon for the character run preview. The confirm button runs that callback
 * before the end animation; the close button only plays the end animation.
 */
using UnityEngine;
using DRARITECGLOBAL_COMMON;
using System.Collections.Generic;

public class UIPopUpPanel_Buy3Equips : UIPanelBase
{
	public UIButton Right_Button;
	public UIButton Close_Button;
	public UILabel Money_Label;

    public EquipmentTitle[] Equipment;

    public UISpriteAnimation m_AnimatorCharacter; 
    public UISpriteAnimation m_AnimatorCharacterWeapon;

	UIEventListener.VoidDelegate RightEvent;
	UIEventListener.VoidDelegate CloseEvent;
	/// <summary>
	/// Overwritten from show_price in Awake_Init, so the initial true only holds until then.
	/// </summary>
	public bool hide_color = true;



	public override void Awake_Init()
	{
		base.Awake_Init();

        // When show_price is true the label gets the dark colour (0x4c,0x43,0x37); otherwise it
        // gets red (201,0,0).
        hide_color = Singleton<Platform>.instance.show_price;
        if (hide_color)
        {
            Money_Label.color = new Color32(0x4c, 0x43, 0x37, 0xff);
        }
        else
        {
            Money_Label.color = new Color32(201, 0, 0, 255);
        }

		// Unity's object truthiness skips buttons left unassigned in the inspector, so they get no
		// handler.
		if (Right_Button) 
		{
			UIEventListener.Get(Right_Button.gameObject).onClick = RightClickEvent;
		}
		if (Close_Button) 
		{
			UIEventListener.Get(Close_Button.gameObject).onClick = CloseClickEvent;
		}
		
	}


    /// <summary>
    /// The popup is destroyed only outside the character-select and main-game states; in those two
    /// states the object is kept.
    /// </summary>
    protected override void PopupClose(GameObject go)
    {
        if (Immortal<UIStateManager>.instance.FSM.Current_State != UIStateManager.UI_STATE.STATE_CHARACTERSELECT && Immortal<UIStateManager>.instance.FSM.Current_State != UIStateManager.UI_STATE.STATE_MAINGAME)
        {
            Destroy(this.gameObject);
        }
	}


	/// <summary>
	/// Both equip_id and Equipment must hold at least three entries, because the loop reads indexes
	/// 0 to 2 directly.
	/// </summary>
	public void SetData(UIEventListener.VoidDelegate _RightEvent, int money, List<int> equip_id)
	{
		Money_Label.text = "需要钻石" + money + "枚，话费支付充值，信息费" + money + "元.收费成功后运营商会发送短信到您的收件箱";
		RightEvent = _RightEvent;

        EquipItemInfo info;
        EquipItemInfo weaponInfo = null;
		for(int i = 0; i < 3; ++i) 
		{
            if (i == 0) 
            {
                // The first id becomes the weapon shown in the run preview.
                weaponInfo = Singleton<DataManager>.instance.GetEquipItemInfo(equip_id[i],1);
            }

			info = Singleton<DataManager>.instance.GetEquipItemInfo(equip_id[i],1);
			Equipment[i].Icon.spriteName = info.iconName;
			Equipment[i].Title.text		 = info.ViewName;
			// The description text id comes from miValue[20] and is filled with the item's string
			// list 2 as floats, behind an NGUI colour tag.
			Equipment[i].Descript.text = string.Format("[8b7861]{0}",NGUIHelper.StringListFormat<float>(Singleton<DataManager>.instance.GetText(info.miValue[20]),info.GetStringList(2)));
		}

        CharacterChangeRunAnimation(weaponInfo);
	}



	void RightClickEvent(GameObject go)
	{
		if (RightEvent != null) 
		{
			RightEvent(go);
		}
		AnimationEndSuccess();
	}
	void CloseClickEvent(GameObject go)
	{
		AnimationEndSuccess();
	}

    /// <summary>
    /// //判断当前角色
    /// </summary>
    public void CharacterChangeRunAnimation(EquipItemInfo weaponInfo)
    {
        string str = Singleton<PlayerAccountManager>.instance.SelectCharSpriteName;

        // The atlas is reloaded only when the current prefix lacks the selected sprite name. For
        // example, with name "A" and prefix "A_Run" nothing changes, including the weapon layer.
        if (!m_AnimatorCharacter.namePrefix.Contains(str))
        {
            // The atlas path is the character atlas folder plus the name plus "Character_Atlas",
            // and both animation layers share it.
            UIAtlas atlas = Resources.Load(NGUIResourcesPath.NGUICharAtlasPath + str + "Character_Atlas", typeof(UIAtlas)) as UIAtlas;

            m_AnimatorCharacter.Sprite.atlas = atlas;
            m_AnimatorCharacterWeapon.Sprite.atlas = atlas;
            m_AnimatorCharacter.namePrefix = str + "_Run";

            // Unless its level max is 10, the preview falls back to equipment entry 0 as the weapon.
            if (weaponInfo.miValue[(int)equipIteminfomation.LevelMax] != 10) { weaponInfo = Singleton<EquipItemManager>.instance[0]; }
            WeaponChangeRunAnimation(weaponInfo);
        }
    }

    void WeaponChangeRunAnimation(EquipItemInfo info)
    {
        // The prefix joins the character name, the item name and "_Run". Resetting both animations
        // afterwards restarts them together.
        m_AnimatorCharacterWeapon.namePrefix = Singleton<PlayerAccountManager>.instance.SelectCharSpriteName + info.name +"_Run";
        m_AnimatorCharacter.Reset();
        m_AnimatorCharacterWeapon.Reset();
    }



    /// <summary>
    /// Serializable, so each slot's labels and icon can be assigned in the inspector.
    /// </summary>
    [System.Serializable]
    public class EquipmentTitle
    {
        public UILabel Title;
        public UILabel Descript;
        public UISprite Icon;
    }

}
