/*
 * Reads every CharacterStat row once when the singleton is first built.
 */
using System.Collections.Generic;
using DRARITECGLOBAL_COMMON;

/// <summary>
/// Character stats per level, from Tables/CharacterStat (character|level|damage|health|mana).
/// </summary>
public class DrariTecStatTable : Singleton<DrariTecStatTable>
{
	private Dictionary<string, PCStat> m_Stats = new Dictionary<string, PCStat>();

	public DrariTecStatTable()
	{
		foreach (string[] row in DataManager.LoadTable("CharacterStat"))
		{
			PCStat stat = new PCStat();
			stat.damage1 = int.Parse(row[2]);
			stat.health = int.Parse(row[3]);
			stat.mana = int.Parse(row[4]);
			// The key joins the character name and the level, so character joun at level 3 is
			// "joun3". GETPCInfo builds the same string from the enum name.
			m_Stats[row[0] + row[1]] = stat;
		}
	}

	public PCStat GETPCInfo(PlayerCharacterType type, int level)
	{
		PCStat stat;
		// A missing pair leaves stat as null, because PCStat is a class.
		m_Stats.TryGetValue(type.ToString() + level, out stat);
		return stat;
	}
}
