/*
 * Maps string keys to commands. Add replaces any command under the same key, and Excute returns
 * false for an unknown key.
 */
using System.Collections.Generic;

public class CommandManager : Singleton<CommandManager>
{
	private Dictionary<string, Command> m_Commands = new Dictionary<string, Command>();

	public void Add(string key, Command command)
	{
		m_Commands[key] = command;
	}

	public void Remove(string key)
	{
		m_Commands.Remove(key);
	}

	public bool Excute(string key)
	{
		Command command;
		if (m_Commands.TryGetValue(key, out command))
		{
			return command.Excute();
		}
		return false;
	}
}
