/*
 * Bridges C# calls to the current Android activity. Each public CallFunction method turns its
 * arguments into strings and calls a Java method of the same name on the activity, passing the
 * target function name and the string array. Where the method is typed, it returns the value that
 * Java method gives back. The private helpers find the activity through
 * UnityPlayer.currentActivity.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Plugin
{
	/// <summary>
	/// Looks up the activity for each call; the using blocks release the Java references when the
	/// call returns.
	/// </summary>
	private static void U3dNdCall(string methodName, params object[] args)
	{
		using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call( methodName, args ); 
			}
		}
	}
	private static T U3dNdCall<T>( string methodName, params object[] args )
	{
		using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				return jo.Call<T>( methodName, args ); 
			}
		}
	}
	
	/// <summary>
	/// Writes bools as lowercase "true" or "false", since bool.ToString would give "True" and
	/// "False"; every other argument uses its ToString.
	/// </summary>
	private static string[] getStringsByObjects(params object[] args)
	{
		List<string> strings = new List<string>();
		
		for( int i = 0 ; i < args.Length; i ++ )
		{
			if(args[i] is bool)
				strings.Add((bool)args[i] ? "true" : "false");
			else
				strings.Add(args[i].ToString());
		}
		
		return strings.ToArray();
	}
	
	/// <summary>
	/// Maps each argument to a type code: int 0, float 1, double 2, long 3, bool 4 and string 5.
	/// Any other type throws an exception.
	/// </summary>
	private static int[] getTypesByObjects(params object[] args)
	{
		List<int> types = new List<int>();
		
		for( int i = 0 ; i < args.Length; i ++ )
		{
			if(args[i] is int)
				types.Add(0);
			else if(args[i] is float)
				types.Add(1);
			else if(args[i] is double)
				types.Add(2);
			else if(args[i] is long)
				types.Add(3);
			else if(args[i] is bool)
				types.Add(4);
			else if(args[i] is string)
				types.Add(5);
			else
			{
				throw new Exception( string.Format("不支持此类型  {0}",args[i].GetType().ToString()) );
			}
		}
		
		return types.ToArray();
	}
	
	/// <summary>
	/// The native side receives the target function name and the arguments as one string array,
	/// with no type information.
	/// </summary>
	public static void CallFunctionNoReturn( string function, params object[] args )
	{
		U3dNdCall("CallFunctionNoReturn", function, getStringsByObjects(args));
	}
	public static string CallFunctionReturnString( string function , params object[] args )
	{
		return U3dNdCall<string>("CallFunctionReturnString", function, getStringsByObjects(args));
	}
	public static bool CallFunctionReturnBool( string function , params object[] args )
	{
		return U3dNdCall<bool>("CallFunctionReturnBool",  function, getStringsByObjects(args));
	}
	public static int CallFunctionReturnInt( string function , params object[] args )
	{
		return U3dNdCall<int>("CallFunctionReturnInt",  function, getStringsByObjects(args));
	}
	public static float CallFunctionReturnFloat( string function, params object[] args )
	{
		return U3dNdCall<float>("CallFunctionReturnFloat",  function, getStringsByObjects(args));
	}
	public static long CallFunctionReturnLong( string function, params object[] args )
	{
		return U3dNdCall<long>("CallFunctionReturnLong",  function, getStringsByObjects(args));
	}
}
