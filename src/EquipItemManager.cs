using DRARITECGLOBAL_COMMON;

/// <summary>
/// The selected character's equipped weapon, armour and treasure, indexed by equipitemType.
/// </summary>
public class EquipItemManager : Singleton<EquipItemManager>
{
	private static readonly string[] m_EquipKeys = { DataKey.EquipWeaponID, DataKey.EquipArmorID, DataKey.EquipTreasureID };

	public int Length
	{
		get { return m_EquipKeys.Length; }
	}

	/// <summary>
	/// The equipped item's info at its saved level (an item not yet owned as at level 1), the same
	/// object the equipment list builds; null when nothing is equipped.
	/// </summary>
	public EquipItemInfo this[int index]
	{
		get
		{
			DataManager data = Singleton<DataManager>.instance;
			int id = data.GetIntData(string.Format(m_EquipKeys[index], Singleton<PlayerAccountManager>.instance.SelectCharName));
			if (id == 0)
			{
				return null;
			}
			int level = data.GetIntData(string.Format(DataKey.Level, data.GetEquipItemName(id)));
			return data.GetEquipItemInfo(id, level == 0 ? 1 : level);
		}
	}

	public void EquipItem(equipitemType type, EquipItemInfo info)
	{
		Singleton<DataManager>.instance.SaveData(string.Format(m_EquipKeys[(int)type], Singleton<PlayerAccountManager>.instance.SelectCharName), info.ID);
	}

	/// <summary>
	/// Saves under key the first item of the character's list of that type, and gives it if not
	/// owned yet.
	/// </summary>
	public void SetDefaltEquipItem(equipitemType type, string key, PlayerCharacterType character)
	{
		DataManager data = Singleton<DataManager>.instance;
		System.Collections.Generic.List<int> ids = data.GetIDList(type.ToString());
		if (ids == null)
		{
			ids = data.GetIDList(string.Format("{0}_{1}", type, character));
		}
		data.SaveData(key, ids[0]);

		string levelKey = string.Format(DataKey.Level, data.GetEquipItemName(ids[0]));
		if (data.GetIntData(levelKey) == 0)
		{
			data.SaveData(levelKey, 1);
		}
	}

	public static int GetEquipLevel(EquipItemInfo info)
	{
		return info.miValue[(int)equipIteminfomation.LevelMaxUpCost];
	}
}
