// Stand-in for Unity's player loop (Engine: Reset, RunFrame, Run, Quit; run by the tests and the
// example), with Time and Input, whose state the host's part sets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Invocation
		{
			internal MonoBehaviour m_Owner;
			internal string m_MethodName;
			internal double m_Due;
			internal float m_Repeat;
		}

		internal static List<GameObject> m_Roots = new List<GameObject>();
		internal static List<Object> m_PendingDestroys = new List<Object>();
		internal static List<Invocation> m_Invokes = new List<Invocation>();
		internal static List<Coroutine> m_Coroutines = new List<Coroutine>();
		internal static List<string[]> m_HostMessages = new List<string[]>();
		internal static double m_Time;
		internal static double m_RealTime;
		internal static long m_Frame;

		static Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
		static Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();

		public static GameObject[] Roots
		{
			get { return m_Roots.ToArray(); }
		}

		public static void Reset()
		{
			foreach (GameObject go in SceneObjects())
			{
				go.m_Destroyed = true;
				foreach (Component component in go.m_Components) component.m_Destroyed = true;
			}
			m_Roots.Clear();
			m_PendingDestroys.Clear();
			m_Invokes.Clear();
			m_Coroutines.Clear();
			m_HostMessages.Clear();
			m_Time = m_RealTime = 0;
			m_Frame = 0;
			Time.timeScale = 1f;
			Time.deltaTime = Time.unscaledDeltaTime = 0f;
			Input.touchCount = 0;
			Input.m_MouseDown.Clear();
			PlayerPrefs.s_File = null;
			PlayerPrefs.DeleteAll();
			Resources.m_Cache.Clear();
			// Random restarts from seed 0 on each Reset, so every run draws the same numbers,
			// whereas Unity seeds it differently at each start.
			Random.m_Random = new System.Random(0);
		}

		// The application quits: Unity writes the saves.
		public static void Quit()
		{
			PlayerPrefs.Save();
		}

		public static void Run(float seconds)
		{
			// Frames last a fixed 1/30 s, unlike Unity's measured frame times; Run(1f) makes
			// Ceiling(30 - 0.001) = 30 frames, and the offset keeps float error such as 3.0000001
			// from adding a fourth frame to a three-frame run.
			int frames = (int)Math.Ceiling(seconds * 30f - 0.001f);
			for (int i = 0; i < frames; i++) RunFrame(1f / 30f);
		}

		public static void RunFrame(float deltaTime)
		{
			m_Frame++;
			Time.unscaledDeltaTime = deltaTime;
			Time.deltaTime = deltaTime * Time.timeScale;
			m_Time += Time.deltaTime;
			m_RealTime += deltaTime;

			// Queued host messages are delivered by object name at the start of the frame after
			// they were sent, before Start and Update; a missing object gets only a warning.
			string[][] messages = m_HostMessages.ToArray();
			m_HostMessages.Clear();
			foreach (string[] message in messages)
			{
				GameObject target = GameObject.Find(message[0]);
				if (target == null) Debug.LogWarning("UnitySendMessage: no object named " + message[0]);
				else target.SendMessage(message[1], message[2]);
			}

			// Start is retried in up to 10 passes, so behaviours created inside another Start also
			// start this frame; deeper nesting waits for the next frame.
			for (int pass = 0; pass < 10; pass++)
			{
				bool started = false;
				foreach (MonoBehaviour behaviour in Behaviours())
				{
					if (!behaviour.m_On || behaviour.m_Started) continue;
					behaviour.m_Started = started = true;
					Callback(behaviour, "Start");
				}
				if (!started) break;
			}

			foreach (MonoBehaviour behaviour in Behaviours())
			{
				if (behaviour.m_On && behaviour.m_Started) Callback(behaviour, "Update");
			}

			foreach (Invocation invocation in m_Invokes.ToArray())
			{
				if (!m_Invokes.Contains(invocation)) continue;
				if (!Object.IsAlive(invocation.m_Owner))
				{
					m_Invokes.Remove(invocation);
					continue;
				}
				// Invokes and WaitForSeconds use a 1e-6 tolerance, so a delay of whole 1/30 s
				// frames fires on that frame despite rounding in the summed time.
				if (m_Time + 1e-6 < invocation.m_Due) continue;
				if (invocation.m_Repeat > 0f) invocation.m_Due += invocation.m_Repeat;
				else m_Invokes.Remove(invocation);
				MethodInfo method = FindMethod(invocation.m_Owner.GetType(), invocation.m_MethodName, 0);
				if (method == null) Debug.LogError("Trying to Invoke method: " + invocation.m_Owner.GetType().Name + "." + invocation.m_MethodName + " couldn't be called.");
				else Call(invocation.m_Owner, method, null);
			}

			m_Coroutines.RemoveAll(coroutine => coroutine.m_Done || !Object.IsAlive(coroutine.m_Owner));
			foreach (Coroutine coroutine in m_Coroutines.ToArray())
			{
				if (coroutine.m_Done || !Object.IsAlive(coroutine.m_Owner)) continue;
				object waiting = coroutine.m_Waiting;
				bool ready;
				if (waiting is WaitForEndOfFrame) ready = false;
				else if (waiting is WaitForSeconds) ready = m_Time + 1e-6 >= coroutine.m_ResumeTime;
				else if (waiting is Coroutine other) ready = other.m_Done;
				else ready = coroutine.m_YieldFrame < m_Frame;
				if (ready) Step(coroutine);
			}
			foreach (Coroutine coroutine in m_Coroutines.ToArray())
			{
				if (coroutine.m_Waiting is WaitForEndOfFrame && !coroutine.m_Done && Object.IsAlive(coroutine.m_Owner)) Step(coroutine);
			}

			while (m_PendingDestroys.Count > 0)
			{
				Object[] pending = m_PendingDestroys.ToArray();
				m_PendingDestroys.Clear();
				foreach (Object obj in pending) DestroyNow(obj);
			}
			Input.m_MouseDown.Clear();
			Input.m_TouchBegan = false;
		}

		static void DestroyNow(Object obj)
		{
			if (!Object.IsAlive(obj)) return;
			if (obj is GameObject go)
			{
				if (!go.m_InScene)
				{
					Debug.LogError("Destroying assets is not permitted: " + go.name);
					return;
				}
				List<GameObject> tree = new List<GameObject>();
				Collect(go, tree);
				foreach (GameObject member in tree)
				{
					foreach (Component component in member.m_Components.ToArray()) DestroyCallbacks(component);
				}
				foreach (GameObject member in tree)
				{
					member.m_Destroyed = true;
					foreach (Component component in member.m_Components) component.m_Destroyed = true;
				}
				if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
				else m_Roots.Remove(go);
			}
			else if (obj is Component component)
			{
				if (component is Transform) return;
				DestroyCallbacks(component);
				component.m_Destroyed = true;
				component.gameObject.m_Components.Remove(component);
			}
			else
			{
				obj.m_Destroyed = true;
			}
		}

		static void DestroyCallbacks(Component component)
		{
			if (!(component is MonoBehaviour behaviour) || behaviour.m_Destroyed) return;
			if (behaviour.m_On)
			{
				behaviour.m_On = false;
				Callback(behaviour, "OnDisable");
			}
			if (behaviour.m_Awoken) Callback(behaviour, "OnDestroy");
		}

		static void Collect(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform child in go.transform.m_Children) Collect(child.gameObject, list);
		}

		internal static List<GameObject> SceneObjects()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject root in m_Roots) Collect(root, list);
			return list;
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in SceneObjects())
			{
				foreach (Component component in go.m_Components)
				{
					if (component is MonoBehaviour behaviour) list.Add(behaviour);
				}
			}
			return list;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine coroutine = new Coroutine { m_Owner = owner, m_MethodName = methodName };
			coroutine.m_Stack.Push(routine);
			m_Coroutines.Add(coroutine);
			Step(coroutine);
			return coroutine;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine coroutine in m_Coroutines)
			{
				if (coroutine.m_Owner == (object)owner && (methodName == null || coroutine.m_MethodName == methodName)) coroutine.m_Done = true;
			}
		}

		static void Step(Coroutine coroutine)
		{
			while (!coroutine.m_Done)
			{
				if (coroutine.m_Stack.Count == 0)
				{
					coroutine.m_Done = true;
					return;
				}
				IEnumerator top = coroutine.m_Stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception exception)
				{
					Debug.LogException(exception);
					coroutine.m_Done = true;
					return;
				}
				if (coroutine.m_Done) return;
				if (!moved)
				{
					coroutine.m_Stack.Pop();
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator nested)
				{
					coroutine.m_Stack.Push(nested);
					continue;
				}
				coroutine.m_Waiting = current;
				coroutine.m_YieldFrame = m_Frame;
				if (current is WaitForSeconds wait) coroutine.m_ResumeTime = m_Time + wait.m_Seconds;
				return;
			}
		}

		internal static void QueueHostMessage(string objectName, string methodName, string message)
		{
			m_HostMessages.Add(new string[] { objectName, methodName, message });
		}

		internal static Type FindComponentType(string name)
		{
			if (s_Types.TryGetValue(name, out Type found)) return found;
			List<Assembly> assemblies = new List<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
			assemblies.Insert(0, typeof(Engine).Assembly);
			foreach (Assembly assembly in assemblies)
			{
				Type[] types;
				try
				{
					types = assembly.GetTypes();
				}
				catch (ReflectionTypeLoadException exception)
				{
					types = exception.Types;
				}
				foreach (Type type in types)
				{
					if (type != null && type.Name == name && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.IsGenericTypeDefinition)
					{
						s_Types[name] = type;
						return type;
					}
				}
			}
			Debug.LogError("Can't find a script class named " + name);
			return null;
		}

		internal static MethodInfo FindMethod(Type type, string name, int parameterCount, Type argumentType = null)
		{
			string key = type.AssemblyQualifiedName + ":" + name + ":" + parameterCount + ":" + argumentType;
			if (s_Methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type step = type; step != null && step != typeof(MonoBehaviour); step = step.BaseType)
			{
				foreach (MethodInfo method in step.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					ParameterInfo[] parameters = method.GetParameters();
					if (method.Name == name && parameters.Length == parameterCount && !method.IsGenericMethodDefinition
						&& (argumentType == null || parameters[0].ParameterType.IsAssignableFrom(argumentType)))
					{
						found = method;
						break;
					}
				}
				if (found != null) break;
			}
			s_Methods[key] = found;
			return found;
		}

		internal static object Call(MonoBehaviour behaviour, MethodInfo method, object[] args)
		{
			try
			{
				return method.Invoke(behaviour, args);
			}
			catch (TargetInvocationException exception)
			{
				Debug.LogException(exception.InnerException);
			}
			catch (ArgumentException exception)
			{
				Debug.LogError("Failed to call " + method.DeclaringType.Name + "." + method.Name + ": " + exception.Message);
			}
			return null;
		}

		internal static void Callback(MonoBehaviour behaviour, string name)
		{
			MethodInfo method = FindMethod(behaviour.GetType(), name, 0);
			if (method == null) return;
			if (Call(behaviour, method, null) is IEnumerator routine) StartCoroutine(behaviour, routine, name);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static float time { get { return (float)Engine.m_Time; } }
		public static float realtimeSinceStartup { get { return (float)Engine.m_RealTime; } }
	}

	public static class Input
	{
		internal static HashSet<int> m_MouseDown = new HashSet<int>();
		internal static bool m_TouchBegan;
		static int s_TouchCount;

		// A touch put down begins on the next frame and is stationary on the frames after it.
		public static int touchCount
		{
			get { return s_TouchCount; }
			set { s_TouchCount = value; m_TouchBegan = value > 0; }
		}

		public static Touch GetTouch(int index)
		{
			// The index is ignored: every touch is the same one, carrying only a phase and never
			// Moved or Ended, unlike Unity's per-finger touches with positions.
			return new Touch { phase = m_TouchBegan ? TouchPhase.Began : TouchPhase.Stationary };
		}

		public static bool GetMouseButtonDown(int button)
		{
			return m_MouseDown.Contains(button);
		}

		public static void SetMouseButtonDown(int button, bool down)
		{
			if (down) m_MouseDown.Add(button);
			else m_MouseDown.Remove(button);
		}
	}

	public struct Touch
	{
		public TouchPhase phase;
	}

	public enum TouchPhase
	{
		Began,
		Stationary,
	}
}
