namespace DRARITECGLOBAL_COMMON
{
	public struct SkillInfo
	{
		public string SpriteName;
		public string SkillName;
		public string[] InfoText;
		// The character level that unlocks the skill.
		public int CharacterLevel;
	}
}
