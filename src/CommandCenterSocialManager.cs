/// <summary>
/// Lazily created singleton whose Facebook and Game Center checks both return 0, which the session
/// container stores as social flags.
/// </summary>
public class CommandCenterSocialManager
{
	private static CommandCenterSocialManager _commandCenterSocialManager;

	public static CommandCenterSocialManager getInstance()
	{
		if (_commandCenterSocialManager == null)
		{
			_commandCenterSocialManager = new CommandCenterSocialManager();
		}
		return _commandCenterSocialManager;
	}

	public int isUserConnectedOnFacebook()
	{
		return 0;
	}

	public int isUserConnectedOnGameCenter()
	{
		return 0;
	}
}
