/// <summary>
/// The panels the lobby tutorial guides through, set by each panel when it opens.
/// </summary>
public class UITutorialStates
{
	public static UILobbyPanel lobbyPanel;
	public static UISkillInfoPanel lobbySkillInfoPanel;
	public static UIEquipItemPickPanel lobbyGachaPanel;
	public static UIEquipItemPickResultPanel lobbyArmorResultPanel;
	public static UIEquipItemInfoPanel lobbyEquipInfoPanel;
	public static UIStageSelectPanel stageSelectPanel;
}
