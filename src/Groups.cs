using UnityEngine;

/// <summary>
/// The battle's object groups that ResourcesLoad puts in the scene.
/// </summary>
public class Groups : Singleton<Groups>
{
	private GameObject m_PCGroup;

	public GameObject GETPCGroup
	{
		get
		{
			if (m_PCGroup == null)
			{
				m_PCGroup = GameObject.Find("PCGroup");
			}
			return m_PCGroup;
		}
	}
}
