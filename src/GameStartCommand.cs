///关卡开始command
public class GameStartCommand : Command
{
	private UIStageSelectPanel mPanel;

	public GameStartCommand(UIStageSelectPanel panel)
	{
		mPanel = panel;
	}

	public override bool Excute()
	{
		// Without a panel it returns false, so CommandManager.Excute reports failure.
		if (mPanel == null)
		{
			return false;
		}
		mPanel.StartBaseStageGame(null);

		return true;
	}
}
