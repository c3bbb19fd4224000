/*
 * Opens the skill info panel, the generic OK/cancel popup and the die-stop popup, and checks that
 * their buttons run the callbacks given to SetData and remove the panels.
 */
using UnityEngine;
using Xunit;

public class PopupTests
{
	const string Screen = "UIRoot/UICamera/";

	[Fact]
	public void SkillInfoOkCancelAndLevelMaxPopupsRunTheirEvents()
	{
		LobbyTests.StartInLobby();
		LobbyTests.CloseOffer();
		World.Tap(Screen + "UILobbyPanel/mLobbyInfo/skillButtons0");
		Assert.Equal("龙卷斩", World.Find(Screen + "UISkillInfoPanel/m_SkillName").GetComponent<UILabel>().text);
		World.Tap(Screen + "UISkillInfoPanel/m_CloseButton");
		// Closing is animated, and the panel is only gone after half a second.
		World.Run(0.5f);
		Assert.Null(World.Find(Screen + "UISkillInfoPanel"));

		string clicked = "";
		UIManager ui = Immortal<UIManager>.instance;
		UIPopUpPanel popup = ui.ShowPanel(UI_PANEL.POPUP_PANEL, false, false) as UIPopUpPanel;
		popup.SetData(UIPopUpPanel.PopUpType.None, go => clicked = "ok", go => clicked = "cancel", "title", "text");
		World.Tap(Screen + "UIPopUpPanel/CancelButton");
		Assert.Equal("cancel", clicked);
		Assert.Null(World.Find(Screen + "UIPopUpPanel"));

		UIPopUpPanel_DieStop stop = ui.ShowPanel(UI_PANEL.DIESTOP_PANEL) as UIPopUpPanel_DieStop;
		// OnlyLevelMax leaves out the back-to-game button. The third argument is the level-max
		// button's callback.
		stop.SetData(UIPopUpPanel_DieStop.PopUpType.OnlyLevelMax, null, go => clicked = "levelmax", null, 2, 0, 15);
		Assert.Null(World.Find(Screen + "UIPopUpPanel_DieStop/BackToGame_Button"));
		World.Tap(Screen + "UIPopUpPanel_DieStop/LevelMax_Button");
		Assert.Equal("levelmax", clicked);
	}
}
