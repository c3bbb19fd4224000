namespace DRARITECGLOBAL_COMMON
{
	/// <summary>
	/// Indices into EquipItemInfo.miValue. LevelMaxUpCost holds the level the info was made for.
	/// </summary>
	public enum equipIteminfomation
	{
		LevelMax = 12,
		LevelMaxUpCost = 13,
		Quality = 16,
		QualityPrice = 17,
	}
}
