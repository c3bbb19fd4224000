// Stand-in for the host side of Unity's Android player: UnitySendMessage hands a message to a
// GameObject by name, delivered on the next frame.
using UnityEngine;

public static class UnityPlayer
{
	public static void UnitySendMessage(string objectName, string methodName, string message)
	{
		Engine.QueueHostMessage(objectName, methodName, message);
	}
}
