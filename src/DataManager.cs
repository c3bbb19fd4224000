using UnityEngine;
using System.Collections.Generic;
using DRARITECGLOBAL_COMMON;

/// <summary>
/// Saves and game tables. Saves belong to the user signed in (Platform.userID, set by
/// PluyginNotify.LoginSucceed): the first user on this device keeps the plain keys, so the saves
/// made before signing in come back to them; any other user's keys carry that user's id in front.
/// </summary>
public class DataManager : Singleton<DataManager>
{
	/// <summary>
	/// What a save holds before it is first written: a new player owns Zhao Yun at level 1 in plain
	/// gear, with some mandu and gems and one ticket for each normal draw.
	/// </summary>
	private Dictionary<string, int> m_NewPlayerData = new Dictionary<string, int>()
	{
		{ DataKey.SelectChar, (int)PlayerCharacterType.joun },
		{ string.Format(DataKey.Level, PlayerCharacterType.joun), 1 },
		{ string.Format(DataKey.EquipWeaponID, PlayerCharacterType.joun), 4010001 },
		{ string.Format(DataKey.EquipArmorID, PlayerCharacterType.joun), 5000006 },
		{ string.Format(DataKey.EquipTreasureID, PlayerCharacterType.joun), 6000012 },
		{ string.Format(DataKey.Level, "Spear"), 1 },
		{ string.Format(DataKey.Level, "Cloth"), 1 },
		{ string.Format(DataKey.Level, "Jade"), 1 },
		{ DataKey.Mandu, 30 },
		{ DataKey.Jewel, 50 },
		{ DataKey.ArmorTicketN, 1 },
		{ DataKey.CardTicketN, 1 },
	};

	private Dictionary<string, string> m_Texts = new Dictionary<string, string>();
	private List<string[]> m_EquipItemRows = new List<string[]>();
	private Dictionary<int, string[]> m_EquipItemRowByID = new Dictionary<int, string[]>();
	private Dictionary<long, EquipItemInfo> m_EquipItemInfos = new Dictionary<long, EquipItemInfo>();
	private Dictionary<int, int[]> m_Gachas = new Dictionary<int, int[]>();
	private Dictionary<PlayerCharacterType, List<SkillInfo>> m_Skills = new Dictionary<PlayerCharacterType, List<SkillInfo>>();
	private List<UserLevelInfo> m_UserLevels = new List<UserLevelInfo>();
	private Dictionary<int, StageInfo> m_Stages = new Dictionary<int, StageInfo>();

	public int Chapter { get; set; }
	public int Stage { get; set; }
	public GameMode GETGameMode { get; set; }
	public GameQuality GETGameQuality { get; set; } = GameQuality.High;

	public DataManager()
	{
		foreach (string[] row in LoadTable("Text"))
		{
			m_Texts[row[0]] = row[1];
		}
		foreach (string[] row in LoadTable("EquipItem"))
		{
			m_EquipItemRows.Add(row);
			m_EquipItemRowByID[int.Parse(row[0])] = row;
		}
		foreach (string[] row in LoadTable("Gacha"))
		{
			m_Gachas[int.Parse(row[0])] = System.Array.ConvertAll(row[1].Split(','), int.Parse);
		}
		// type|unlocking character level|sprite|name|info lines...
		foreach (string[] row in LoadTable("Skill"))
		{
			PlayerCharacterType type = (PlayerCharacterType)System.Enum.Parse(typeof(PlayerCharacterType), row[0]);
			if (!m_Skills.ContainsKey(type))
			{
				m_Skills[type] = new List<SkillInfo>();
			}
			SkillInfo skill = new SkillInfo();
			skill.CharacterLevel = int.Parse(row[1]);
			skill.SpriteName = row[2];
			skill.SkillName = row[3];
			skill.InfoText = row[4..];
			m_Skills[type].Add(skill);
		}
		foreach (string[] row in LoadTable("UserLevel"))
		{
			UserLevelInfo level = new UserLevelInfo();
			level.Level = int.Parse(row[0]);
			level.Exp = int.Parse(row[1]);
			m_UserLevels.Add(level);
		}
		// chapter|stage|open level|mandu
		foreach (string[] row in LoadTable("Stage"))
		{
			StageInfo stage = new StageInfo();
			stage.OpenLevel = int.Parse(row[2]);
			stage.Mandu = int.Parse(row[3]);
			m_Stages[int.Parse(row[0]) * Common.ChapterDivision + int.Parse(row[1])] = stage;
		}
	}

	/// <summary>
	/// Rows of Resources/Tables/name.txt, one a line, fields split by '|'.
	/// </summary>
	public static List<string[]> LoadTable(string name)
	{
		TextAsset table = Resources.Load("Tables/" + name) as TextAsset;
		List<string[]> rows = new List<string[]>();
		foreach (string line in table.text.Split('\n'))
		{
			string row = line.TrimEnd('\r');
			if (row != string.Empty)
			{
				rows.Add(row.Split('|'));
			}
		}
		return rows;
	}

	private string UserKey(string key)
	{
		if (Platform.userID == DataKey.initUserID)
		{
			return key;
		}
		return Platform.userID + "_" + key;
	}

	public void SaveData(string key, int value)
	{
		PlayerPrefs.SetInt(UserKey(key), value);
	}

	public void SaveData(string key, float value)
	{
		PlayerPrefs.SetFloat(UserKey(key), value);
	}

	public void SetIntData(string key, int value)
	{
		SaveData(key, value);
	}

	public void AddIntData(string key, int value)
	{
		SaveData(key, GetIntData(key) + value);
	}

	public int GetIntData(string key)
	{
		int newPlayerValue;
		m_NewPlayerData.TryGetValue(key, out newPlayerValue);
		return PlayerPrefs.GetInt(UserKey(key), newPlayerValue);
	}

	public float GetFloatData(string key)
	{
		return PlayerPrefs.GetFloat(UserKey(key));
	}

	public void AllRegistDestroy()
	{
		PlayerPrefs.DeleteAll();
	}

	public string GetText(int id)
	{
		return GetText(id.ToString());
	}

	public string GetText(string id)
	{
		string text;
		m_Texts.TryGetValue(id, out text);
		return text ?? string.Empty;
	}

	/// <summary>
	/// The same id and level always give the same object.
	/// </summary>
	public EquipItemInfo GetEquipItemInfo(int id, int level = 1)
	{
		long key = (long)id * 1000 + level;
		EquipItemInfo info;
		if (!m_EquipItemInfos.TryGetValue(key, out info))
		{
			info = new EquipItemInfo(m_EquipItemRowByID[id], level);
			m_EquipItemInfos[key] = info;
		}
		return info;
	}

	public string GetEquipItemName(int id)
	{
		return m_EquipItemRowByID[id][2];
	}

	/// <summary>
	/// The ids of one list ("Armor", "Treasure", "Weapon_joun"...) in table order, or null where
	/// there is no such list.
	/// </summary>
	public List<int> GetIDList(string key)
	{
		List<int> ids = null;
		foreach (string[] row in m_EquipItemRows)
		{
			if (row[1] == key)
			{
				if (ids == null)
				{
					ids = new List<int>();
				}
				ids.Add(int.Parse(row[0]));
			}
		}
		return ids;
	}

	/// <summary>
	/// Gives the item: a new one comes at level 1, one already owned goes up a level, up to its
	/// LevelMax. Returns its info at the new level.
	/// </summary>
	public EquipItemInfo GetAddEquipItem(int id)
	{
		EquipItemInfo info = GetEquipItemInfo(id);
		string key = string.Format(DataKey.Level, info.name);
		int level = Mathf.Min(GetIntData(key) + 1, info.miValue[(int)equipIteminfomation.LevelMax]);
		SaveData(key, level);
		return GetEquipItemInfo(id, level);
	}

	/// <summary>
	/// Draws one item of that gacha's list, each equally likely, and gives it.
	/// </summary>
	public EquipItemInfo EquipGachaResult(int gachaId)
	{
		int[] ids = m_Gachas[gachaId];
		return GetAddEquipItem(ids[Random.Range(0, ids.Length)]);
	}

	public List<SkillInfo> GetSkillInfoList(PlayerCharacterType type)
	{
		return m_Skills[type];
	}

	/// <summary>
	/// The skill the player has chosen, null when none is.
	/// </summary>
	public SkillInfo? GetSkillInfo()
	{
		List<SkillInfo> skills = GetSkillInfoList(PlayerCharacterType.None);
		int index = Singleton<PlayerAccountManager>.instance.SelectSkill - 1;
		if (index < 0 || index >= skills.Count)
		{
			return null;
		}
		return skills[index];
	}

	/// <summary>
	/// The user level that exp reaches; exp is left with what is over that level's start. At the
	/// top level all that is over stays in exp.
	/// </summary>
	public UserLevelInfo? GetLevel(ref int exp)
	{
		for (int i = 0; i < m_UserLevels.Count; i++)
		{
			if (exp < m_UserLevels[i].Exp || i == m_UserLevels.Count - 1)
			{
				return m_UserLevels[i];
			}
			exp -= m_UserLevels[i].Exp;
		}
		return null;
	}

	public StageInfo? CurrentStageInfo()
	{
		StageInfo info;
		if (m_Stages.TryGetValue(Chapter * Common.ChapterDivision + Stage, out info))
		{
			return info;
		}
		return null;
	}
}
