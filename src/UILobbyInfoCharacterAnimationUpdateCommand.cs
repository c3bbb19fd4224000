/// <summary>
/// Runs the lobby character's run animation again after the selected character changes.
/// </summary>
public class UILobbyInfoCharacterAnimationUpdateCommand : Command
{
	private UILobbyInfo mLobbyInfo;

	public UILobbyInfoCharacterAnimationUpdateCommand(UILobbyInfo lobbyInfo)
	{
		mLobbyInfo = lobbyInfo;
	}

	public override bool Excute()
	{
		if (mLobbyInfo == null)
		{
			return false;
		}
		mLobbyInfo.CharacterChangeRunAnimation();

		return true;
	}
}
