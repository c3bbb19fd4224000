/*
 * Loads assets from Resources and instantiates prefabs. Each copy is named after its source,
 * parented, and given a local position and world rotation.
 */
using UnityEngine;

public class ResourceManager : Immortal<ResourceManager>
{
	public Object ResourcesLoad(string path)
	{
		return Resources.Load(path);
	}

	public GameObject LoadPrefap(string path, GameObject group = null, Vector3 pos = default(Vector3))
	{
		return LoadPrefap(ResourcesLoad(path), group, pos);
	}

	public GameObject LoadPrefap(Object obj, GameObject parent, Vector3 pos = default(Vector3), Vector3 angle = default(Vector3))
	{
		GameObject go = Instantiate(obj) as GameObject;
		// The copy takes the source's name, replacing the name Instantiate gives it.
		go.name = obj.name;
		if (parent != null)
		{
			go.transform.parent = parent.transform;
		}
		// The position is set after parenting, so pos is relative to the parent when there is one.
		go.transform.localPosition = pos;
		go.transform.eulerAngles = angle;
		return go;
	}
}
