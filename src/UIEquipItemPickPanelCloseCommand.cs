///抽奖面板关闭command
public class UIEquipItemPickPanelCloseCommand : Command
{
	private UIEquipItemPickPanel mPanel;

	public UIEquipItemPickPanelCloseCommand(UIEquipItemPickPanel panel)
	{
		mPanel = panel;
	}

	public override bool Excute()
	{
		if (mPanel == null)
		{
			return false;
		}
		// Starts the panel's ClearPickPanel coroutine by name; Excute returns false only when the
		// command was built with a null panel.
		mPanel.StartCoroutine("ClearPickPanel");

		return true;
	}
}
