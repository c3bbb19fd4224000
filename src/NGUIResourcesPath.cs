/*
 * Resources folder prefixes for NGUI prefabs and atlases; each ends in a slash so a name can
 * follow.
 */
namespace DRARITECGLOBAL_COMMON
{
	public static class NGUIResourcesPath
	{
		public const string NGUIPanelPath = "NGUI/Panel/";
		public const string NGUIItemPath = "NGUI/Item/";
		public const string NGUILobbyItemPath = "NGUI/Lobby/";
		public const string NGUICharAtlasPath = "NGUI/Atlas/";
		public const string NGUIPayPanelPath = "NGUI/Pay/";
	}
}
