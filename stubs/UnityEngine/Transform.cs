// Stand-in for UnityEngine.Transform: the object tree (parent, children, Find) and a plain
// placement: world position is the parent's position plus the local position.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform m_Parent;
		internal List<Transform> m_Children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 eulerAngles;

		public Vector3 position
		{
			get { return m_Parent == null ? localPosition : m_Parent.position + localPosition; }
			set { localPosition = m_Parent == null ? value : value - m_Parent.position; }
		}

		public Quaternion rotation
		{
			get { return Quaternion.Euler(eulerAngles); }
			set { eulerAngles = value.eulerAngles; }
		}

		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				if (m_Parent == value) return;
				Vector3 worldPosition = position;
				if (m_Parent != null) m_Parent.m_Children.Remove(this);
				else Engine.m_Roots.Remove(gameObject);
				m_Parent = value;
				if (value != null)
				{
					value.m_Children.Add(this);
					gameObject.SetInScene(value.gameObject.m_InScene);
				}
				else if (gameObject.m_InScene)
				{
					Engine.m_Roots.Add(gameObject);
				}
				position = worldPosition;
				gameObject.RefreshTree();
			}
		}

		public int childCount
		{
			get { return m_Children.Count; }
		}

		public Transform GetChild(int index)
		{
			return m_Children[index];
		}

		public Transform Find(string name)
		{
			Transform step = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in step.m_Children)
				{
					if (child.gameObject.name == part && !child.m_Destroyed)
					{
						next = child;
						break;
					}
				}
				if (next == null) return null;
				step = next;
			}
			return step;
		}

		public Transform FindChild(string name)
		{
			return Find(name);
		}

		public IEnumerator GetEnumerator()
		{
			return m_Children.ToArray().GetEnumerator();
		}
	}
}
