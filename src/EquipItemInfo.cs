using System.Collections.Generic;

namespace DRARITECGLOBAL_COMMON
{
	/// <summary>
	/// One item of the EquipItem table at one level. miValue[0] is the item kind (5000000 ad one-off,
	/// 6000000 free timed, 0 a lasting item), miValue[19] and [20] the text ids of its two
	/// explanations, whose values GetStringList gives (ReferenceText2 and ReferenceText3).
	/// </summary>
	public class EquipItemInfo
	{
		public enum EquipItemReferenceDictionary
		{
			ReferenceText2 = 2,
			ReferenceText3 = 3,
		}

		public int ID;
		public string name;
		public string iconName;
		public string ViewName;
		public string Grade;
		public int[] miValue = new int[21];

		private Dictionary<int, List<float>> m_StringLists = new Dictionary<int, List<float>>();

		/// <summary>
		/// row: id|list|name|icon|view name|grade|kind|level max|quality|quality price|text id 1|
		/// text id 2|values 1|values 2, the values being comma separated amounts at level 1.
		/// </summary>
		public EquipItemInfo(string[] row, int level)
		{
			ID = int.Parse(row[0]);
			name = row[2];
			iconName = row[3];
			ViewName = row[4];
			Grade = row[5];
			miValue[0] = int.Parse(row[6]);
			miValue[(int)equipIteminfomation.LevelMax] = int.Parse(row[7]);
			miValue[(int)equipIteminfomation.LevelMaxUpCost] = level;
			miValue[(int)equipIteminfomation.Quality] = int.Parse(row[8]);
			miValue[(int)equipIteminfomation.QualityPrice] = int.Parse(row[9]);
			miValue[19] = int.Parse(row[10]);
			miValue[20] = int.Parse(row[11]);
			m_StringLists[(int)EquipItemReferenceDictionary.ReferenceText2] = LevelValues(row[12], level);
			m_StringLists[(int)EquipItemReferenceDictionary.ReferenceText3] = LevelValues(row[13], level);
		}

		// Each value grows by its level-1 amount per level.
		private static List<float> LevelValues(string field, int level)
		{
			List<float> values = new List<float>();
			foreach (string value in field.Split(','))
			{
				values.Add(float.Parse(value, System.Globalization.CultureInfo.InvariantCulture) * level);
			}
			return values;
		}

		public List<float> GetStringList(EquipItemReferenceDictionary reference)
		{
			return GetStringList((int)reference);
		}

		public List<float> GetStringList(int reference)
		{
			return m_StringLists[reference];
		}
	}
}
