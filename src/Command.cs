/// <summary>
/// Base for actions that CommandManager runs by key; Excute reports success.
/// </summary>
public abstract class Command
{
	public abstract bool Excute();
}
