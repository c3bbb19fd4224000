// Stand-in for UnityEngine.MonoBehaviour: the script lifecycle (Awake, OnEnable, Start, Update,
// OnDisable, OnDestroy reached by name at any access level), Invoke and coroutines.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal string m_MethodName;
		internal Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal object m_Waiting;
		internal long m_YieldFrame;
		internal double m_ResumeTime;
		internal bool m_Done;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken;
		internal bool m_Started;
		internal bool m_On;

		internal void Refresh()
		{
			bool live = !m_Destroyed && gameObject.m_InScene && gameObject.activeInHierarchy;
			if (live && !m_Awoken)
			{
				m_Awoken = true;
				Engine.Callback(this, "Awake");
				live = !m_Destroyed && gameObject.m_InScene && gameObject.activeInHierarchy;
			}
			bool on = live && m_Enabled;
			if (on == m_On) return;
			m_On = on;
			if (!live) Engine.StopCoroutines(this, null);
			Engine.Callback(this, on ? "OnEnable" : "OnDisable");
		}

		public void Invoke(string methodName, float time)
		{
			Engine.m_Invokes.Add(new Engine.Invocation { m_Owner = this, m_MethodName = methodName, m_Due = Engine.m_Time + time, m_Repeat = -1 });
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.m_Invokes.Add(new Engine.Invocation { m_Owner = this, m_MethodName = methodName, m_Due = Engine.m_Time + time, m_Repeat = repeatRate });
		}

		public void CancelInvoke()
		{
			Engine.m_Invokes.RemoveAll(invocation => invocation.m_Owner == (object)this);
		}

		public void CancelInvoke(string methodName)
		{
			Engine.m_Invokes.RemoveAll(invocation => invocation.m_Owner == (object)this && invocation.m_MethodName == methodName);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo method = Engine.FindMethod(GetType(), methodName, 0);
			if (method == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Engine.StartCoroutine(this, (IEnumerator)method.Invoke(this, null), methodName);
		}

		public void StopAllCoroutines()
		{
			Engine.StopCoroutines(this, null);
		}
	}
}
