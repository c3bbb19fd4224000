/*
 * Drives the game from text commands on standard input. It loads host settings, opens the save
 * file, adds GameStart and runs the engine to settle, then reads lines until input ends. Each line
 * splits at its first space into a command and an argument. "tap" sends OnClick to a named object,
 * "wait" runs the engine for the given seconds, "slide" sets a scroll bar's value, and "show"
 * prints the active hierarchy. Unknown commands are ignored.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
	const float SettleSeconds = 1.0f;

	public static void Main()
	{
		HostActivity.Current.LoadSettings(Path.Combine(AppContext.BaseDirectory, "HostSettings.txt"));
		// The GAME_SAVES environment variable picks the save file; without it, saves.txt is used
		// relative to the working directory.
		PlayerPrefs.Open(Environment.GetEnvironmentVariable("GAME_SAVES") ?? "saves.txt");
		new GameObject("Main").AddComponent<GameStart>();
		Engine.Run(SettleSeconds);

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			int space = line.IndexOf(' ');
			string command = space < 0 ? line : line.Substring(0, space);
			string argument = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
			switch (command)
			{
				case "tap":
					Tap(argument);
					break;
				case "wait":
					// Invariant culture makes the dot the decimal mark whatever the machine's
					// locale.
					Engine.Run(float.Parse(argument, CultureInfo.InvariantCulture));
					break;
				case "slide":
					// The value follows the last space, so the path may itself hold spaces:
					// "Panel/My Bar 0.5" gives path "Panel/My Bar" and value 0.5.
					int last = argument.LastIndexOf(' ');
					GameObject go = last < 0 ? null : GameObject.Find(argument.Substring(0, last));
					UIScrollBar bar = go != null ? go.GetComponent<UIScrollBar>() : null;
					if (bar == null)
						Console.WriteLine("not found: " + argument);
					else
						bar.value = float.Parse(argument.Substring(last + 1), CultureInfo.InvariantCulture);
					Engine.Run(SettleSeconds);
					break;
				case "show":
					foreach (GameObject root in Engine.Roots)
						Show(root.transform, root.name);
					break;
			}
		}
		Engine.Quit();
	}

	static void Tap(string path)
	{
		GameObject go = GameObject.Find(path);
		if (go == null)
		{
			Console.WriteLine("not found: " + path);
			return;
		}
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		Engine.Run(SettleSeconds);
	}

	static void Show(Transform transform, string path)
	{
		// An inactive object is skipped together with all its children.
		if (!transform.gameObject.activeInHierarchy)
			return;
		UILabel label = transform.GetComponent<UILabel>();
		UISprite sprite = transform.GetComponent<UISprite>();
		// Each line is the path, then the label text in quotes, then the sprite name in brackets.
		Console.WriteLine(path + (label != null ? " \"" + label.text + "\"" : "") + (sprite != null ? " [" + sprite.spriteName + "]" : ""));
		foreach (Transform child in transform)
			Show(child, path + "/" + child.name);
	}
}
