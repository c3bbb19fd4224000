/*
 * Reads and writes the selected character, currencies, character level and skill choice through
 * DataManager. Each value therefore follows the signed-in user's key prefix and the new-player
 * defaults.
 */
using DRARITECGLOBAL_COMMON;

/// <summary>
/// The player's selected character and purse, over the saves of DataManager.
/// </summary>
public class PlayerAccountManager : Singleton<PlayerAccountManager>
{
	public PlayerCharacterType selectChar
	{
		// Before anything is saved, this returns the new-player default, joun.
		get { return (PlayerCharacterType)Singleton<DataManager>.instance.GetIntData(DataKey.SelectChar); }
		set { Singleton<DataManager>.instance.SaveData(DataKey.SelectChar, (int)value); }
	}

	public string SelectCharName
	{
		get { return selectChar.ToString(); }
	}

	public string SelectCharSpriteName
	{
		get { return SelectSpriteName(selectChar); }
	}

	public string SelectSpriteName(PlayerCharacterType type)
	{
		switch (type)
		{
			// Three characters have sprite names that differ from their enum names; None and Dong
			// fall through to the enum name.
			case PlayerCharacterType.joun:
				return "JoUn";
			case PlayerCharacterType.kuwan:
				return "Kuwanwoo";
			case PlayerCharacterType.jangbi:
				return "Jangbi";
		}
		return type.ToString();
	}

	public int Mandu
	{
		get { return Singleton<DataManager>.instance.GetIntData(DataKey.Mandu); }
	}

	public int Money
	{
		get { return Singleton<DataManager>.instance.GetIntData(DataKey.Money); }
	}

	public int Jewel
	{
		get { return Singleton<DataManager>.instance.GetIntData(DataKey.Jewel); }
	}

	/// <summary>
	/// Despite the name, these spend. With 30 mandu, isEnoughMandu(10) returns true and leaves 20,
	/// while isEnoughMandu(40) returns false and leaves 30.
	/// </summary>
	public bool isEnoughMandu(int count)
	{
		return Spend(DataKey.Mandu, count);
	}

	public bool isEnoughJewel(int count)
	{
		return Spend(DataKey.Jewel, count);
	}

	public bool isEnoughMoney(int count)
	{
		return Spend(DataKey.Money, count);
	}

	// Spends count when there is enough; otherwise nothing is spent.
	private bool Spend(string key, int count)
	{
		DataManager data = Singleton<DataManager>.instance;
		if (data.GetIntData(key) < count)
		{
			return false;
		}
		// AddIntData reads the value again and saves the sum, here the balance minus count.
		data.AddIntData(key, -count);
		return true;
	}

	public int CharacterLevel
	{
		// The level is kept per character, as in "joun_Level". Equipment levels use the same
		// format with item names, such as "Spear_Level".
		get { return Singleton<DataManager>.instance.GetIntData(string.Format(DataKey.Level, SelectCharName)); }
		set { Singleton<DataManager>.instance.SaveData(string.Format(DataKey.Level, SelectCharName), value); }
	}

	public PCStat PlayerCharacterStatus
	{
		// Null when the stat table has no row for this character and level.
		get { return Singleton<DrariTecStatTable>.instance.GETPCInfo(selectChar, CharacterLevel); }
	}

	// 1 or 2, 0 before one is chosen.
	public int SelectSkill
	{
		get { return Singleton<DataManager>.instance.GetIntData(DataKey.SelectSkill); }
		set { Singleton<DataManager>.instance.SaveData(DataKey.SelectSkill, value); }
	}
}
