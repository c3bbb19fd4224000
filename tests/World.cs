/*
 * Runs the game in-process for the tests. Reset returns the engine, the host stub and the statics
 * of every game type to their starting values; Launch adds GameStart and lets a second pass; Run
 * and Tap advance time. Tests call Reset or Start first, and every later call shares the state
 * that leaves.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;

static class World
{
	/// <summary>
	/// Open generic types are left out because their statics can't be set or initialized without
	/// type arguments.
	/// </summary>
	static readonly Type[] GameTypes = Array.FindAll(typeof(GameStart).Assembly.GetTypes(),
		type => type.Namespace != "UnityEngine" && !type.ContainsGenericParameters);

	public static void Reset()
	{
		Engine.Reset();
		HostActivity.Reset();
		foreach (Type type in GameTypes)
		{
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				// Constants and readonly fields are skipped. The other fields are nulled before
				// the static constructor reruns, so that it can set them again.
				if (!field.IsLiteral && !field.IsInitOnly) field.SetValue(null, null);
			}
			if (type.TypeInitializer != null) RunTypeInitializer(type);
			// MakeGenericType throws ArgumentException when the type breaks the wrapper's
			// constraints, and such types are skipped.
			ClearInstance(typeof(Singleton<>), type);
			ClearInstance(typeof(Immortal<>), type);
		}
		// Every test begins behind the purchase check, as the start does.
		Singleton<Platform>.instance.getPrice();
	}

	// Reflection's TypeInitializer.Invoke doesn't run a static constructor twice; a call does.
	static void RunTypeInitializer(Type type)
	{
		// Owning the method by the type's module with visibility checks skipped lets the call
		// reach the private static constructor.
		DynamicMethod method = new DynamicMethod("Rerun", null, Type.EmptyTypes, type.Module, true);
		ILGenerator il = method.GetILGenerator();
		il.Emit(OpCodes.Call, type.TypeInitializer);
		il.Emit(OpCodes.Ret);
		method.Invoke(null, null);
	}

	static void ClearInstance(Type generic, Type type)
	{
		Type closed;
		try
		{
			closed = generic.MakeGenericType(type);
		}
		catch (ArgumentException)
		{
			return;
		}
		closed.GetField("m_Instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
	}

	public static void Start()
	{
		Reset();
		Launch();
	}

	// Starts the game on what the saves hold now, as the example does.
	public static void Launch()
	{
		new GameObject("Main").AddComponent<GameStart>();
		Run(1f);
	}

	public static void Run(float seconds)
	{
		Engine.Run(seconds);
	}

	public static void Tap(string path)
	{
		Find(path).SendMessage("OnClick");
		// One 1/30-second frame lets the click's effects land before the next check.
		Engine.RunFrame(1f / 30f);
	}

	public static GameObject Find(string path)
	{
		return GameObject.Find(path);
	}
}
