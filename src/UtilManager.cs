/*
 * Static helpers for enum names, removing spaces and calling a method by name on a GameObject,
 * plus a public flag that starts true and GameBackGroundFlowStop sets false.
 */
using UnityEngine;

public class UtilManager : Immortal<UtilManager>
{
	public bool isGameBackGroundFlow = true;

	public static string EnumToString(System.Enum value)
	{
		return value.ToString();
	}

	public static T StringToEnum<T>(string value)
	{
		// Enum.Parse is case-sensitive here and throws for any name that T lacks.
		return (T)System.Enum.Parse(typeof(T), value);
	}

	public static string SubGap(string value)
	{
		return value.Replace(" ", string.Empty);
	}

	public static void CallFunctionFromTarget(GameObject target, string functionName)
	{
		target.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
	}

	public void GameBackGroundFlowStop()
	{
		isGameBackGroundFlow = false;
	}
}
