/*
 * Drives the lobby's lower area: one region switches between a ranking list and an equipment list,
 * a random tip scrolls across the bottom, and a settings button opens the option panel. Start
 * wires the buttons, builds a pool of 20 rank bars and 20 equipment bars under two UITables, fills
 * the equipment list and places the ticker. SetAcvtiveList shows as many pooled bars as are needed
 * and swaps which parents are visible. SetEquipItemList loads item IDs for an equipment type and
 * SetEquipBar fills each bar from them. SetItem passes a chosen item to the lobby info panel
 * through parentPanel.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 로비 하단 버튼으로 모든 기능을 한다..
/// </summary>
public class UILobbyRank : MonoBehaviour
{
    [HideInInspector]
    public UILobbyPanel parentPanel;

    public UIPopUpPanel popupPanel;

    public UIToggle[] rankButtons;
    public UIButton[] PopupButtons;
    public UIButton mainButton;
    public UITable[] Table;

    public GameObject[] rankParent;
    public GameObject[] equipParent;

    public UILabel[] friendPointLabel;

    public UISprite m_EquipListSprite;
    public UILabel m_ScrollText;

    /// <summary>
    /// The type of the last list that was actually shown; UpdateEquipListView reuses it to refresh.
    /// </summary>
    private DRARITECGLOBAL_COMMON.equipitemType m_EquipListType;
    /// <summary>
    /// Shared between SetEquipItemList and SetEquipBar, which reads it by bar index.
    /// </summary>
    private List<int> equipIDList;

    private UIOptionPanel optionPanel;

    private Transform m_ScrollTextTrans;
    private Vector3 m_ScrollStartPos;
    private Vector3 m_ScrollBasePos;
    public float m_ScrollSpeed = 10f;
    
    // Item list
    public List<UIEquipListBar> equipBarList = new List<UIEquipListBar>();
    private List<UILobbyRankBar> rankBarList = new List<UILobbyRankBar>();
    
    void Start()
    {
        UIEventListener.setButtonFunction(rankButtons, SetRank);
        UIEventListener.setButtonFunction(PopupButtons, PopUpView);
        UIEventListener.SetOnClickEvent(mainButton.gameObject, SetRank);

        ResourceManager resourceManager = Immortal<ResourceManager>.instance;
        Object rankObj = resourceManager.ResourcesLoad(DRARITECGLOBAL_COMMON.NGUIResourcesPath.NGUILobbyItemPath + "LobbyRankBar");

		// Pool size for each list. Longer ID lists show only their first 20 entries, because
		// SetAcvtiveList loops over the pool.
		int rankbarCountMax = 20;
		for (int i = 0; i < rankbarCountMax; i++)
        {
            GameObject go = resourceManager.LoadPrefap(rankObj, Table[0].gameObject);
            rankBarList.Add(go.GetComponent<UILobbyRankBar>());
        }

        Object equipObj = resourceManager.ResourcesLoad(DRARITECGLOBAL_COMMON.NGUIResourcesPath.NGUILobbyItemPath + "LobbyEquipBar");
		for (int i = 0; i < rankbarCountMax; i++)
        {
            GameObject go = resourceManager.LoadPrefap(equipObj, Table[1].gameObject);
            equipBarList.Add(go.GetComponent<UIEquipListBar>());
        }
        
        UpdateEquipListView();

        m_ScrollText.text = Show_Tips();
        m_ScrollText.MakePixelPerfect();
        m_ScrollTextTrans = m_ScrollText.transform;
        // BasePos is the text's original position. StartPos is 420 units to its right, where the
        // text restarts after scrolling off.
        m_ScrollBasePos = m_ScrollStartPos = m_ScrollTextTrans.localPosition;
        m_ScrollStartPos.x += 420;

        Tutorial_Equipment.NextStep();
    }

    string Show_Tips()
    {
        // Tips are stored as one text asset separated by '|'. Random.Range with ints excludes its
        // upper bound, so the index is always valid.
        TextAsset txt = Resources.Load("Tables/Tips") as TextAsset;
        string[] strs = txt.text.Split('|');

        int index = Random.Range(0, strs.Length);

        return strs[index];
    }

    void Update()
    {
        // Moves the text left by m_ScrollSpeed units per second. Example: base x 0 and width 300
        // reset it to x 420 once x drops below -300.
        m_ScrollTextTrans.localPosition =  m_ScrollTextTrans.localPosition + Vector3.left * Time.deltaTime * m_ScrollSpeed;
        if (m_ScrollTextTrans.localPosition.x < m_ScrollBasePos.x - m_ScrollText.width)
        {
            m_ScrollTextTrans.localPosition = m_ScrollStartPos;
        }
    }

    void Setable(GameObject[] go, bool isAble)
    {
        for (int i = 0, length = go.Length; i < length; ++i)
        {
            go[i].SetActive(isAble);
        }
    }

    void SetAcvtiveList<T>(string key, bool isActiveByRank, List<T> list, int needCount, System.Action<string, int, T> function) where T : MonoBehaviour
    {
        // A null filler returns before anything is toggled.
        if (function == null)
        {
            return;
        }

        Setable(rankParent, isActiveByRank);
        Setable(equipParent, !isActiveByRank);
        Table[0].transform.parent.gameObject.SetActive(isActiveByRank);
        Table[1].transform.parent.gameObject.SetActive(!isActiveByRank);

        // The first needCount bars are filled and shown, and the rest are hidden. Only the visible
        // table is repositioned afterwards.
        for (int i = 0, length = list.Count; i < length; ++i)
        {
            if (i < needCount)
            {
                function(key, i, list[i]);
                list[i].gameObject.SetActive(true);
            }
            else
            {
                list[i].gameObject.SetActive(false);      
            }
        }

        Table[isActiveByRank ? 0 : 1].Reposition();
    }

    void SetRank(GameObject go)
    {
        // The rank view always shows 10 bars. The clicked object's name is passed as the key.
        SetAcvtiveList(go.name, true, rankBarList, 10, SetRankBar);

        // Only toggle buttons disable their own UIImageButton; mainButton has no UIToggle and
        // skips this.
        if (go.GetComponent<UIToggle>())
        {
            NGUIHelper.FindButton(rankButtons, go.name);
            go.GetComponent<UIImageButton>().isEnabled = false;
        }
    }

    void SetRankBar(string key, int idx, UILobbyRankBar bar)
    {
        // Fills placeholder rows: bar i gets "유저" plus i and a score of (100 - i) * 10000, so bar
        // 3 gets 970000.
        bar.Init(idx, "유저" + idx.ToString(), (100 - idx) * 10000, true, string.Empty);
    }

    public void UpdateEquipListView()
    {
        // Refreshes only while the equipment area is visible, using the stored list type.
        if (equipParent[0].activeSelf)
        {
            SetEquipItemList(UtilManager.EnumToString(m_EquipListType));
        }
    }

    public void SetEquipItemList(string key)
    {
        // Falls back to the key with the selected character name appended. A null or empty result
        // returns early, leaving the previous list and type on screen.
        equipIDList = Singleton<DataManager>.instance.GetIDList(key);
        if (equipIDList == null)
        {
            equipIDList = Singleton<DataManager>.instance.GetIDList(string.Format("{0}_{1}",key, Singleton<PlayerAccountManager>.instance.SelectCharName));
        }

        if (equipIDList == null || equipIDList.Count == 0)
        {
            return;
        }
        
        m_EquipListType = UtilManager.StringToEnum<DRARITECGLOBAL_COMMON.equipitemType>(key);

        m_EquipListSprite.spriteName = string.Format("EquiTitle_{0}", key.ToLower());
        m_EquipListSprite.MakePixelPerfect();

        // In the tutorial, a treasure list keeps only IDs of 6000000 or more, sorted in ascending
        // order.
        if (Immortal<InGamePlayManager>.instance.GETIsTutorial && m_EquipListType == DRARITECGLOBAL_COMMON.equipitemType.Treasure)
        {
			for (int i = equipIDList.Count - 1; i >= 0; i--)
            {
                if (equipIDList[i] < 6000000)
                {
                    equipIDList.RemoveAt(i);
                }
            }

            equipIDList.Sort();
        }

        SetAcvtiveList(key, false, equipBarList, equipIDList.Count, SetEquipBar);
    }

    void SetEquipBar(string key, int idx, UIEquipListBar bar)
    {
        int id = equipIDList[idx];
        string name = Singleton<DataManager>.instance.GetEquipItemName(id);

        int equipLevel = Singleton<DataManager>.instance.GetIntData(string.Format(DRARITECGLOBAL_COMMON.DataKey.Level, name));
        // A stored level of 0 marks the item as locked. It is looked up as level 1 so the bar
        // still has info to show.
        bool isLock = equipLevel == 0;
        equipLevel = isLock ? 1 : equipLevel;

		DRARITECGLOBAL_COMMON.EquipItemInfo info = Singleton<DataManager>.instance.GetEquipItemInfo (id, equipLevel);
		DRARITECGLOBAL_COMMON.equipitemType type = UtilManager.StringToEnum<DRARITECGLOBAL_COMMON.equipitemType>(key);
		// The bar is marked as equipped when that type's slot holds an item equal to this info.
		bar.init (type, info, isLock, this, Singleton<EquipItemManager>.instance[(int)type].Equals(info));
    }

    public void SetItem(DRARITECGLOBAL_COMMON.equipitemType _type, DRARITECGLOBAL_COMMON.EquipItemInfo info)
    {
        // Forwards the choice to the info panel, then calls NonEquip(true) on every pooled bar.
        parentPanel.mLobbyInfo.SetEquipItem(_type, info);

		for (int i = 0, length = equipBarList.Count; i < length; ++i) {
			equipBarList [i].NonEquip (true);
		}
    }

    void PopUpView(GameObject go)
    {
        // Only the button named "Setting" is handled. The option panel is created once, cached and
        // then reactivated on later clicks.
        if (go.name == "Setting")
        {
            if (optionPanel == null)
            {
                optionPanel = Immortal<UIManager>.instance.ShowPanel(UI_PANEL.OPTION_PANEL, false, true) as UIOptionPanel;
            }
            else
            {
                optionPanel.gameObject.SetActive(true);
            }
        }
    }
	
	public void UpdateFriendPoint()
    {
    }
}
