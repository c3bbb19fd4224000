using UnityEngine;
using DRARITECGLOBAL_COMMON;

/// <summary>
/// What an item gives at its next level: the level and its two explanations with the amounts at
/// that level (amounts grow in step with the level).
/// </summary>
public class UIEquipInfoNextInfo : MonoBehaviour
{
	public UILabel m_LevelLabel;
	public UILabel[] m_InfoLabels;

	public void EquipInit(int infoType, EquipItemInfo item)
	{
		int level = EquipItemManager.GetEquipLevel(item);
		if (level >= item.miValue[(int)equipIteminfomation.LevelMax])
		{
			m_LevelLabel.text = "MAX";
			m_InfoLabels[0].text = m_InfoLabels[1].text = string.Empty;
			return;
		}
		m_LevelLabel.text = string.Format("Lv.{0}", level + 1);
		m_InfoLabels[0].text = NextLevelText(item, 19, EquipItemInfo.EquipItemReferenceDictionary.ReferenceText2, level);
		m_InfoLabels[1].text = NextLevelText(item, 20, EquipItemInfo.EquipItemReferenceDictionary.ReferenceText3, level);
	}

	private string NextLevelText(EquipItemInfo item, int textIndex, EquipItemInfo.EquipItemReferenceDictionary reference, int level)
	{
		System.Collections.Generic.List<float> values = new System.Collections.Generic.List<float>();
		foreach (float value in item.GetStringList(reference))
		{
			values.Add(value / level * (level + 1));
		}
		return NGUIHelper.StringListFormat(Singleton<DataManager>.instance.GetText(item.miValue[textIndex]), values);
	}
}
