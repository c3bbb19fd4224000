// Stand-in for the Android host activity that Plugin calls: SMS billing (answers unpaid), sign-in
// and host data (from a settings file that the example hands over; none by default), an ad-point
// balance, and adverts/more/quit kept in a log.
// Its answers reach the game through UnityPlayer.UnitySendMessage on the next frame.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class HostActivity
{
	public static HostActivity Current { get; private set; } = new HostActivity();

	public bool PayAnswersPaid;
	public string UserId = "";
	public string LoginData = "";
	public string AdRuleData = "";
	public string AdPositionData = "";
	public int AdPoints;
	public bool AnswersAdPoints = true;
	public List<string> Log = new List<string>();

	public static void Reset()
	{
		Current = new HostActivity();
	}

	// One "Name=value" a line (HostSettings.txt); billing is not among them.
	public void LoadSettings(string file)
	{
		foreach (string line in File.ReadAllLines(file))
		{
			int equals = line.IndexOf('=');
			if (equals < 0) continue;
			string value = line.Substring(equals + 1).Trim();
			switch (line.Substring(0, equals).Trim())
			{
				case "LoginData": LoginData = value; break;
				case "AdRuleData": AdRuleData = value; break;
				case "AdPositionData": AdPositionData = value; break;
				case "UserId": UserId = value; break;
				case "AdPoints": AdPoints = value == "" ? 0 : int.Parse(value); break;
			}
		}
	}

	public void CallFunctionNoReturn(string function, string[] args)
	{
		Answer(function, args, true);
	}

	public string CallFunctionReturnString(string function, string[] args)
	{
		return Answer(function, args, false);
	}

	public bool CallFunctionReturnBool(string function, string[] args)
	{
		return Answer(function, args, false) == "true";
	}

	public int CallFunctionReturnInt(string function, string[] args)
	{
		int.TryParse(Answer(function, args, false), out int value);
		return value;
	}

	public float CallFunctionReturnFloat(string function, string[] args)
	{
		float.TryParse(Answer(function, args, false), out float value);
		return value;
	}

	public long CallFunctionReturnLong(string function, string[] args)
	{
		long.TryParse(Answer(function, args, false), out long value);
		return value;
	}

	string Answer(string function, string[] args, bool noReturn)
	{
		switch (function)
		{
			case "smsPay":
				Log.Add("smsPay|" + string.Join("|", args));
				UnityPlayer.UnitySendMessage("PluyginNotify", "PaySucceed", PayAnswersPaid ? "Succeed|" + args[2] : "fail|0");
				return "";
			case "ChangeAdPoints":
				int change = int.Parse(args[0]);
				bool spent = AdPoints + change >= 0;
				if (spent) AdPoints += change;
				// Platform.smsPay's ad-point exchanges come without a return and wait for PaySucceed.
				if (noReturn) UnityPlayer.UnitySendMessage("PluyginNotify", "PaySucceed", spent ? "Succeed|0" : "fail|0");
				return AdPoints.ToString();
			case "GetAdPoints":
				return AnswersAdPoints ? AdPoints.ToString() : "";
			case "SDKlogin":
				UnityPlayer.UnitySendMessage("PluyginNotify", "LoginSucceed", UserId);
				return "";
			case "GetLoginData":
				return LoginData;
			case "GetAdRuleData":
				return AdRuleData;
			case "GetAdPositionData":
				return AdPositionData;
			case "ShowAdvertise":
				Log.Add("ShowAdvertise|" + args[0]);
				break;
			case "InitializeSms":
			case "MoreGame":
			case "ExitGame":
				Log.Add(function);
				break;
		}
		Debug.Log("Host: " + function + (args.Length > 0 ? "|" + string.Join("|", args) : ""));
		return "";
	}
}
