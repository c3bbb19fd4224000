// Stand-in for UnityEngine.Object: names, the null-compare of destroyed objects, Instantiate,
// Destroy at the end of the frame and DontDestroyOnLoad.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		string m_Name = "";
		internal bool m_Destroyed;

		public string name
		{
			get { return this is Component component ? component.gameObject.name : m_Name; }
			set { if (this is Component component) component.gameObject.name = value; else m_Name = value; }
		}

		internal static bool IsAlive(Object obj)
		{
			return !ReferenceEquals(obj, null) && !obj.m_Destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aliveA = IsAlive(a), aliveB = IsAlive(b);
			if (!aliveA || !aliveB) return aliveA == aliveB;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object obj)
		{
			return IsAlive(obj);
		}

		public override string ToString()
		{
			return name;
		}

		public static void Destroy(Object obj)
		{
			if (IsAlive(obj)) Engine.m_PendingDestroys.Add(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				Component found = go.GetComponent(type);
				if (found) return found;
			}
			return null;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return FindObjectOfType(typeof(T)) as T;
		}

		public static Object Instantiate(Object original)
		{
			GameObject root = original is Component component ? component.gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(root, map);
			clone.name = root.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			}
			clone.SetInScene(true);
			Engine.m_Roots.Add(clone);
			clone.RefreshTree();
			return map[original];
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object clone = Instantiate(original);
			Transform transform = clone is Component component ? component.transform : ((GameObject)clone).transform;
			transform.position = position;
			transform.rotation = rotation;
			return clone;
		}

		static GameObject CloneTree(GameObject original, Dictionary<Object, Object> map)
		{
			GameObject clone = new GameObject(original.name, false);
			clone.tag = original.tag;
			clone.m_ActiveSelf = original.m_ActiveSelf;
			map[original] = clone;
			map[original.transform] = clone.transform;
			clone.transform.localPosition = original.transform.localPosition;
			clone.transform.localScale = original.transform.localScale;
			clone.transform.eulerAngles = original.transform.eulerAngles;
			foreach (Component component in original.m_Components)
			{
				if (component is Transform) continue;
				Component copy = (Component)Activator.CreateInstance(component.GetType(), true);
				copy.m_GameObject = clone;
				if (component is Behaviour behaviour) ((Behaviour)copy).m_Enabled = behaviour.m_Enabled;
				clone.m_Components.Add(copy);
				map[component] = copy;
			}
			foreach (Transform child in original.transform.m_Children)
			{
				GameObject childClone = CloneTree(child.gameObject, map);
				childClone.transform.m_Parent = clone.transform;
				clone.transform.m_Children.Add(childClone.transform);
			}
			return clone;
		}

		internal static bool IsEngineType(Type type)
		{
			return type == typeof(Object) || type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour) || type == typeof(Transform);
		}

		static void CopyFields(object original, object clone, Dictionary<Object, Object> map)
		{
			for (Type type = original.GetType(); type != null && !IsEngineType(type) && type != typeof(object); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					field.SetValue(clone, CopyValue(field.GetValue(original), map, 0));
				}
			}
		}

		static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
		{
			if (value == null || value is string || value.GetType().IsValueType) return value;
			if (value is Object obj) return map.TryGetValue(obj, out Object mapped) ? mapped : obj;
			if (depth > 4) return value;
			if (value is Array array)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
				return copy;
			}
			Type type = value.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value) copy.Add(CopyValue(item, map, depth + 1));
				return copy;
			}
			if (value is Delegate del)
			{
				if (del.Target is Object target && map.TryGetValue(target, out Object mappedTarget) && del.GetInvocationList().Length == 1)
					return Delegate.CreateDelegate(type, mappedTarget, del.Method);
				return value;
			}
			if (type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly == typeof(Object).Assembly)
			{
				object copy = RuntimeHelpers.GetUninitializedObject(type);
				for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				{
					foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						field.SetValue(copy, CopyValue(field.GetValue(value), map, depth + 1));
				}
				return copy;
			}
			return value;
		}
	}
}
