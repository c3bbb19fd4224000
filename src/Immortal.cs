/*
 * A lazy per-type singleton component. It reuses an instance already in the scene or adds one on a
 * new GameObject, and keeps it across scene loads.
 */
using UnityEngine;

public class Immortal<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T m_Instance;

	public static T instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = FindObjectOfType(typeof(T)) as T;
				if (m_Instance == null)
				{
					m_Instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
				DontDestroyOnLoad(m_Instance.gameObject);
			}
			return m_Instance;
		}
	}
}
