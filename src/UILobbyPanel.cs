/*
 * Runs the lobby: a scrolling two-piece background, rank and info subpanels refreshed through a
 * command, a first-entry purchase offer and timed advertisements. LobbyPanelUpdateCommand is
 * registered under LobbyPanelUpdate in Init and removed in OnDestroy, so other panels can call
 * UpdateInfo. On first entry Init offers a character, or else a three-item set, or else one
 * next-quality item, and clears the flag. PayResult applies a successful purchase according to
 * PluyginNotify.payType, using SelectCharacterType, equip_id, equip_type and equip_IDs as Init
 * left them. Init also stores a seconds timestamp that AdTimer, run each second, compares with the
 * configured interval.
 */
using UnityEngine;
using System.Collections.Generic;
using DRARITECGLOBAL_COMMON;

///大厅command
public class LobbyPanelUpdateCommand : Command
{
	/// <summary>
	/// Panel to refresh; Excute does nothing and returns false when it is null, which under Unity
	/// equality includes a destroyed panel.
	/// </summary>
	private UILobbyPanel mPanel;
	
	public LobbyPanelUpdateCommand(UILobbyPanel panel)
	{
		mPanel = panel;
	}
	public override bool Excute()
	{
		if (mPanel == null)
		{
			return false;
		}
		mPanel.UpdateInfo();
		
		return true;
	}
}
public class UILobbyPanel : UIPanelBase
{
	
	public static readonly string LobbyPanelUpdate = "Lobby_Panel_Update_Command";
	
	public Transform mBGParent;
	public Transform[] mBG;

	public float m_BGSpeed = 0.5f;
	private int m_iIndex = 1;
	public UILobbyRank mLobbyRank;
	public UILobbyInfo mLobbyInfo;
	//是否弹出购买角色面板
	PlayerCharacterType SelectCharacterType;
	/// <summary>
	/// -1 means no single-item offer; Random_EquipID also sets that item's slot in equip_type.
	/// </summary>
	int equip_id = -1;
	equipitemType equip_type;
	
	/// <summary>
	/// Default set, also used for joun; Init replaces it per selected character, and Count3Equip
	/// and PayResult read indices 0 to 2 as weapon, armor and treasure.
	/// </summary>
	List<int> equip_IDs = new List<int>()
	{
		{ 4010004 },
		{ 5000002 },
		{ 6000008 },
	};

	public override void Init ()
	{
		base.Init();

		System.GC.Collect();
		Resources.UnloadUnusedAssets();

		UITutorialStates.lobbyPanel = this;

		mLobbyInfo.parentPanel = mLobbyRank.parentPanel = this;

		mLobbyInfo.SetEquipButtonEvent(EquipItemView);
		
		UpdateInfo();
		//注册lobby刷新
		Singleton<CommandManager>.instance.Add(LobbyPanelUpdate, new LobbyPanelUpdateCommand(this));

		Immortal<AudioManager>.instance.PlayBGM("Lobby_Intro" , "Lobby_Loop" , false);

		// First-entry order: a character at level 0 (kuwan checked before jangbi) is offered
		// first; otherwise the set if none of its items is unlocked, otherwise a random
		// next-quality item.
		if(Singleton<DataManager>.instance.GetIntData(DataKey.IfFirstEnter) == 1)
		{
			if(Singleton<DataManager>.instance.GetIntData(string.Format(DataKey.Level,UtilManager.EnumToString(PlayerCharacterType.kuwan))) == 0)
			{
				SelectCharacterType = PlayerCharacterType.kuwan;
			}
			else if(Singleton<DataManager>.instance.GetIntData(string.Format(DataKey.Level,UtilManager.EnumToString(PlayerCharacterType.jangbi))) == 0)
			{
				SelectCharacterType = PlayerCharacterType.jangbi;
			}
			else
			{
				SelectCharacterType = PlayerCharacterType.None;
			}
			if(SelectCharacterType != PlayerCharacterType.None)
			{
				PluyginNotify.instance.target = this;
				UIPanelBase pop = Immortal<UIManager>.instance.ShowPanel(UI_PANEL.BUYCHARACTER_PANEL, false);
				UIPopUpPanel_BuyCharacter panel = pop as UIPopUpPanel_BuyCharacter;
				// The cast result is used unchecked, so BUYCHARACTER_PANEL must give a
				// UIPopUpPanel_BuyCharacter.
				panel.SetData(BuyCharacterEvent,SelectCharacterType);
			}else{

				bool _3piece_state = false;

				// Any other selected character keeps the default list.
				if(Singleton<PlayerAccountManager>.instance.selectChar == PlayerCharacterType.joun)
				{
					equip_IDs = new List<int>()
					{
						{ 4010004 },
						{ 5000002 },
						{ 6000008 },
					};
				}
				else if(Singleton<PlayerAccountManager>.instance.selectChar == PlayerCharacterType.kuwan)
				{
					equip_IDs = new List<int>()
					{
						{ 4020006 },
						{ 5000007 },
						{ 6000007 },
					};
				}
				else if(Singleton<PlayerAccountManager>.instance.selectChar == PlayerCharacterType.jangbi)
				{
					equip_IDs = new List<int>()
					{
						{ 4030005 },
						{ 5000003 },
						{ 6000005 },
					};
				}

				_3piece_state = Count3Equip();

				if(_3piece_state)//如果3件套没有购买
				{
					PluyginNotify.instance.payType = PluyginNotify.PAY_TYPE.EQUIPMENTS_DISCOUNT;
					PluyginNotify.instance.target = this;
					
					UIPanelBase pop = Immortal<UIManager>.instance.ShowPanel(UI_PANEL.BUY3EQUIPS_PANEL, false);
					UIPopUpPanel_Buy3Equips panel = pop as UIPopUpPanel_Buy3Equips;
					panel.SetData(RightEvent_3Equips , Singleton<Platform>.instance.price_equipments_discount , equip_IDs);
				}
				else
				{
					equip_id = Random_EquipID();
					
					// With no next-quality item in any slot, no offer appears.
					if(equip_id != -1)
					{		
						PluyginNotify.instance.payType = PluyginNotify.PAY_TYPE.Buy_EQUIP_MAX;
						PluyginNotify.instance.target = this;
						
						EquipItemInfo info = Singleton<DataManager>.instance.GetEquipItemInfo(equip_id,1);
						int jewelprice = info.miValue[17];
						
						UIPanelBase pop = Immortal<UIManager>.instance.ShowPanel(UI_PANEL.BUYEQUIP_PANEL, false);
						UIPopUpPanel_BuyEquips panel = pop as UIPopUpPanel_BuyEquips;
						panel.SetData(RightEvent_Equip , null, null, jewelprice , equip_id);
					}
				}
			}
			// Cleared whatever was offered, so these offers appear only once while the flag stays
			// 0.
			Singleton<DataManager>.instance.SaveData(DataKey.IfFirstEnter, 0);
		}
		Singleton<Platform>.instance.ShowAdvertise(Platform.AdPositionType.lobbyInitAd);

		System.DateTime epochStart = new System.DateTime(1970, 1, 1);
		// Whole seconds since the Unix epoch, stored as an int.
		long timestamp = (System.DateTime.UtcNow.Ticks - epochStart.Ticks) / System.TimeSpan.TicksPerSecond;

		Singleton<DataManager>.instance.SaveData(DataKey.lobbyInitTime , (int)timestamp);

		// AdTimer runs every second, first one second after Init.
		InvokeRepeating("AdTimer" , 1 , 1);
	}

	void AdTimer(){

		System.DateTime epochStart = new System.DateTime(1970 , 1 , 1);
		long timestamp = (System.DateTime.UtcNow.Ticks - epochStart.Ticks) / System.TimeSpan.TicksPerSecond;
		int lobbyInitTime = Singleton<DataManager>.instance.GetIntData(DataKey.lobbyInitTime);

		// At minute and second 0 of a UTC hour the hourly ad shows if enabled; otherwise, once
		// lobbyAdIntervalTime minutes have passed since the stored time, the time is reset and the
		// interval ad shows. Example: interval 5 and stored 1000 fire at 1300 or later.
		if(System.DateTime.UtcNow.Minute == 0 && System.DateTime.UtcNow.Second == 0 && Platform.wholeTimeAd){
			Singleton<Platform>.instance.ShowAdvertise(Platform.AdPositionType.lobbyWholeTimeAd);
		}
		else if(Platform.lobbyAdIntervalTime > 0 && (int)timestamp - lobbyInitTime >= Platform.lobbyAdIntervalTime * 60){
			Singleton<DataManager>.instance.SaveData(DataKey.lobbyInitTime , (int)timestamp);
			Singleton<Platform>.instance.ShowAdvertise(Platform.AdPositionType.lobbyStateTimeAd);
		}

	}
	
	void RightEvent_Equip(GameObject go)
	{
		Debug.Log("购买顶级装备，进入游戏");

		// pay_debug applies the purchase at once without a payment request.
		if(Singleton<Platform>.instance.pay_debug) {
			PayResult(true);
		}
		else{
			EquipItemInfo info = Singleton<DataManager>.instance.GetEquipItemInfo(equip_id,1);
			int jewelprice = info.miValue[17];
			// The amount string is miValue[17] times 100, e.g. 30 becomes "3000".
			Singleton<Platform>.instance.smsPay("购买顶级装备","购买顶级装备", "" + jewelprice*100 , "");
		}
	}
	
	void RightEvent_3Equips(GameObject go)
	{
		Debug.Log("购买套装，进入游戏");

		if(Singleton<Platform>.instance.pay_debug) {
			PayResult(true);
		}
		else{
			Singleton<Platform>.instance.smsPay("购买装备套装","购买装备套装", "" , "");
		}
	}
	
	void BuyCharacterEvent(GameObject go)
	{
		// payType is set before paying so PayResult knows which purchase completed; other
		// character types do nothing.
		if(SelectCharacterType == PlayerCharacterType.kuwan) {
			PluyginNotify.instance.payType = PluyginNotify.PAY_TYPE.GUANYU_DISCOUNT;
			if(Singleton<Platform>.instance.pay_debug) {
				PayResult(true);
			}
			else{
				Singleton<Platform>.instance.smsPay("","购买关羽", "" , "");
			}
		}
		else if(SelectCharacterType == PlayerCharacterType.jangbi) {
			PluyginNotify.instance.payType = PluyginNotify.PAY_TYPE.ZHANGFEI_DISCOUNT;
			if(Singleton<Platform>.instance.pay_debug) {
				PayResult(true);
			}
			else{
				Singleton<Platform>.instance.smsPay("","购买张飞", "" , "");
			}
		}
	}

	public void PayResult(bool result)
	{
		if(result){
			Debug.Log("pay succes");
			// Character purchase: level 2 for the character, default weapon, fixed armor and
			// treasure IDs under per-character keys, and that character becomes selected.
			if(PluyginNotify.instance.payType == PluyginNotify.PAY_TYPE.GUANYU_DISCOUNT || PluyginNotify.instance.payType == PluyginNotify.PAY_TYPE.ZHANGFEI_DISCOUNT)
			{
				string _CharacterType = UtilManager.EnumToString(SelectCharacterType);
				Singleton<DataManager>.instance.SaveData(string.Format(DataKey.Level,_CharacterType), 2);
				Singleton<EquipItemManager>.instance.SetDefaltEquipItem(equipitemType.Weapon , string.Format(DataKey.EquipWeaponID, _CharacterType), SelectCharacterType);
				if(PluyginNotify.instance.payType == PluyginNotify.PAY_TYPE.GUANYU_DISCOUNT) {
					Singleton<DataManager>.instance.SaveData("Equip_Armorkuwan_ID", 5000006);
					Singleton<DataManager>.instance.SaveData("Equip_Treasurekuwan_ID", 6000012);
				}
				else if(PluyginNotify.instance.payType == PluyginNotify.PAY_TYPE.ZHANGFEI_DISCOUNT) {
					Singleton<DataManager>.instance.SaveData("Equip_Armorjangbi_ID", 5000006);
					Singleton<DataManager>.instance.SaveData("Equip_Treasurejangbi_ID", 6000012);
				}
				Singleton<PlayerAccountManager>.instance.selectChar = SelectCharacterType;
			}else if(PluyginNotify.instance.payType == PluyginNotify.PAY_TYPE.Buy_EQUIP_MAX){
				EquipItemInfo info = Singleton<DataManager>.instance.GetEquipItemInfo(equip_id,1);
				// Single item: level saved and set on the info as miValue[12], equipped in the
				// slot Random_EquipID chose, then the lobby refreshed.
				Singleton<DataManager>.instance.SaveData(string.Format(DataKey.Level,info.name), info.miValue[12]); 
				info.miValue[13] = info.miValue[12];
				Singleton<EquipItemManager>.instance.EquipItem(equip_type, info);
				Singleton<CommandManager>.instance.Excute(UILobbyPanel.LobbyPanelUpdate);
			}else if (PluyginNotify.instance.payType == PluyginNotify.PAY_TYPE.EQUIPMENTS_DISCOUNT){
				// Set: each of the three items goes to level 1 and is equipped in order weapon,
				// armor, treasure.
				for (int i = 0; i < 3; i++) {
					EquipItemInfo info = Singleton<DataManager>.instance.GetEquipItemInfo(equip_IDs[i],1);
					Singleton<DataManager>.instance.SaveData(string.Format(DataKey.Level,info.name), 1); 
					info.miValue[13] = 1;
					if(i==0)
						Singleton<EquipItemManager>.instance.EquipItem(equipitemType.Weapon, info);
					else if(i==1)
						Singleton<EquipItemManager>.instance.EquipItem(equipitemType.Armor, info);
					else if(i==2)
						Singleton<EquipItemManager>.instance.EquipItem(equipitemType.Treasure, info);
				}
				Singleton<CommandManager>.instance.Excute(UILobbyPanel.LobbyPanelUpdate);
			}
		}
	}

	/// <summary>
	/// True only when all three set items have level 0; the first unlocked item ends the check with
	/// false.
	/// </summary>
	private bool Count3Equip(){
		for (int i = 0; i < 3; i ++) {
			EquipItemInfo em_info = Singleton<DataManager>.instance.GetEquipItemInfo(equip_IDs[i], 1);
			///只要不是处于未解锁状态，则假
			if (Singleton<DataManager>.instance.GetIntData (string.Format (DataKey.Level, em_info.name)) != 0) {
				return false;
			}
		}
		return true;
	}

	//获取下一个顶级装备
	private int GetNextEquip(equipitemType _key)
	{
		string typeName = UtilManager.EnumToString(_key);
		
		// Falls back to a per-character list named from the type name, "_" and SelectCharName.
		List<int> idList = Singleton<DataManager>.instance.GetIDList(typeName);
		if(idList == null)
		{
			idList = Singleton<DataManager>.instance.GetIDList(string.Format("{0}_{1}", typeName,Singleton<PlayerAccountManager>.instance.SelectCharName));
		}
		EquipItemInfo info = null;
		int current = 0;
		for (int i = 0; i < idList.Count; i++)
		{
			info = Singleton<DataManager>.instance.GetEquipItemInfo(idList[i],1);
			string equipname = Singleton<DataManager>.instance.GetEquipItemName(idList[i]);
			int level = Singleton<DataManager>.instance.GetIntData(string.Format(DRARITECGLOBAL_COMMON.DataKey.Level,equipname));
			
			// current is the highest quality among owned items; the result is the item one quality
			// higher, or -1 if none.
			if(level >= 1 && info.miValue[(int)equipIteminfomation.Quality] > current)
			{
				current = info.miValue[(int)equipIteminfomation.Quality];
			}
		}
		
		// Example: owned qualities 1 and 2 give current 2, so the first listed item of quality 3
		// is returned; with nothing owned current stays 0 and a quality-1 item is chosen.
		for (int i = 0; i < idList.Count; i++)
		{	

			info = Singleton<DataManager>.instance.GetEquipItemInfo(idList[i],1);
			if(info.miValue[(int)equipIteminfomation.Quality] == current + 1)
			{
				Debug.Log(info.ViewName + " Quality:" + info.miValue[(int)equipIteminfomation.Quality] + " Quality_Price:" + info.miValue[(int)equipIteminfomation.QualityPrice]);
				return idList[i];
			}
		}

		return -1;
	}
	
	private int Random_EquipID(){
		int weaponid = GetNextEquip(equipitemType.Weapon);
		int amorid = GetNextEquip(equipitemType.Armor);
		int treasureid = GetNextEquip(equipitemType.Treasure);

		if(weaponid == -1 && amorid == -1 && treasureid == -1){ return -1; }

		// Range(0,3) gives 0, 1 or 2; an empty slot rolls again, which ends because at least one
		// ID is not -1.
		int index = UnityEngine.Random.Range(0,3);

		if(index == 0)
		{
			if(weaponid != -1)
			{
				equip_type = equipitemType.Weapon;
				return weaponid;
			}
			else
			{
				return Random_EquipID();
			}
		}
		else if(index == 1)
		{
			if(amorid != -1)
			{
				equip_type = equipitemType.Armor;
				return amorid;
			}
			else
			{
				return Random_EquipID();
			}
		}
		else
		{
			if(treasureid != -1)
			{
				equip_type = equipitemType.Treasure;
				return treasureid;
			}
			else
			{
				return Random_EquipID();
			}
		}
	}

	public override void OnDestroy ()
	{
		Resources.UnloadUnusedAssets();
		Singleton<CommandManager>.instance.Remove(LobbyPanelUpdate);
		
		base.OnDestroy ();
	}


	protected override void PopupClose(GameObject go)
	{
	}
	
	void Update () {
		// The background moves left by m_BGSpeed world units per second.
		mBGParent.position += Vector3.left * Time.deltaTime * m_BGSpeed;
		Vector3 bgPos = mBGParent.localPosition;
		// Each time local x passes another multiple of -1136, the piece at ++m_iIndex % 2 jumps
		// 2272 right, so mBG needs two pieces that alternate; e.g. past -1136 with m_iIndex 1,
		// index 2 moves mBG[0].
		if(bgPos.x / -1136 > m_iIndex)
			mBG[++m_iIndex % 2].localPosition += Vector3.right * 1136.0f * 2;
	}
	public void UpdateInfo()
	{
		mLobbyRank.UpdateEquipListView();
		mLobbyRank.UpdateFriendPoint();
		mLobbyInfo.UpdateCharacterInfo();
		mLobbyInfo.UpdateCountInfo();
		mLobbyInfo.UpdateEquipInfo();
	}
	private void EquipItemView(GameObject go)
	{
		// The clicked button's name selects which equipment list is shown.
		mLobbyRank.SetEquipItemList(go.name);
	}
}
