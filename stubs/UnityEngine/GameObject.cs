// Stand-in for UnityEngine.GameObject: name, tag, active state, components, Find and SendMessage.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver,
	}

	public sealed class GameObject : Object
	{
		internal List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		internal bool m_InScene;
		Transform m_Transform;

		public string tag = "Untagged";

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, true)
		{
		}

		public GameObject(string name, params Type[] components) : this(name, true)
		{
			foreach (Type type in components) AddComponent(type);
		}

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			m_InScene = inScene;
			if (inScene) Engine.m_Roots.Add(this);
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_ActiveSelf; } }

		public bool activeInHierarchy
		{
			get { return m_ActiveSelf && (m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			m_ActiveSelf = value;
			RefreshTree();
		}

		internal void SetInScene(bool inScene)
		{
			m_InScene = inScene;
			foreach (Transform child in m_Transform.m_Children) child.gameObject.SetInScene(inScene);
		}

		internal void RefreshTree()
		{
			foreach (Component component in m_Components.ToArray())
			{
				if (component is MonoBehaviour behaviour) behaviour.Refresh();
			}
			foreach (Transform child in m_Transform.m_Children.ToArray()) child.gameObject.RefreshTree();
		}

		public T GetComponent<T>() where T : class
		{
			return GetComponent(typeof(T)) as T;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component component in m_Components)
			{
				if (type.IsInstanceOfType(component) && !component.m_Destroyed) return component;
			}
			return null;
		}

		public Component GetComponent(string type)
		{
			Type found = Engine.FindComponentType(type);
			return found == null ? null : GetComponent(found);
		}

		public T GetComponentInChildren<T>() where T : class
		{
			T[] found = GetComponentsInChildren<T>(false);
			return found.Length > 0 ? found[0] : null;
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class
		{
			List<T> found = new List<T>();
			CollectComponents(found, includeInactive);
			return found.ToArray();
		}

		void CollectComponents<T>(List<T> found, bool includeInactive) where T : class
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component component in m_Components)
			{
				if (component is T match && !component.m_Destroyed) found.Add(match);
			}
			foreach (Transform child in m_Transform.m_Children) child.gameObject.CollectComponents(found, includeInactive);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type, true);
			component.m_GameObject = this;
			m_Components.Add(component);
			if (component is MonoBehaviour behaviour) behaviour.Refresh();
			return component;
		}

		public Component AddComponent(string className)
		{
			Type type = Engine.FindComponentType(className);
			return type == null ? null : AddComponent(type);
		}

		public void SendMessage(string methodName)
		{
			Send(methodName, null, false, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			Send(methodName, null, false, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			Send(methodName, value, true, options);
		}

		void Send(string methodName, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = false;
			if (activeInHierarchy)
			{
				foreach (Component component in m_Components.ToArray())
				{
					if (!(component is MonoBehaviour behaviour) || component.m_Destroyed) continue;
					Type type = component.GetType();
					MethodInfo method = (hasValue ? Engine.FindMethod(type, methodName, 1, value?.GetType()) : null) ?? Engine.FindMethod(type, methodName, 0);
					if (method == null) continue;
					received = true;
					Engine.Call(behaviour, method, method.GetParameters().Length == 1 ? new object[] { value } : null);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				Transform step = go.transform;
				int i = parts.Length - 1;
				while (i >= 0 && step != null && step.gameObject.name == parts[i])
				{
					step = step.m_Parent;
					i--;
				}
				if (i < 0 && (!name.StartsWith("/") || step == null)) return go;
			}
			return null;
		}

		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (go.activeInHierarchy && go.tag == tag) return go;
			}
			return null;
		}
	}
}
