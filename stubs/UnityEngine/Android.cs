// Stand-in for Unity's Android bridge: AndroidJavaClass("com.unity3d.player.UnityPlayer") gives
// the current activity (HostActivity.Current), whose methods Call/Call<T> reach by name.
using System;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		internal object m_Target;

		public void Call(string methodName, params object[] args)
		{
			Invoke(methodName, args);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			return (T)Invoke(methodName, args);
		}

		object Invoke(string methodName, object[] args)
		{
			foreach (MethodInfo method in m_Target.GetType().GetMethods())
			{
				// Calls reach the C# HostActivity by reflection, taking the first public method
				// with that name and argument count, where Unity calls Java through JNI.
				if (method.Name == methodName && method.GetParameters().Length == args.Length) return method.Invoke(m_Target, args);
			}
			throw new MissingMethodException(m_Target.GetType().Name, methodName);
		}

		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		string m_ClassName;

		public AndroidJavaClass(string className)
		{
			m_ClassName = className;
		}

		public T GetStatic<T>(string fieldName)
		{
			if (m_ClassName == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" && typeof(T) == typeof(AndroidJavaObject))
				return (T)(object)new AndroidJavaObject { m_Target = global::HostActivity.Current };
			throw new MissingFieldException(m_ClassName, fieldName);
		}
	}
}
