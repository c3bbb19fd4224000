using UnityEngine;
using System.Collections.Generic;
using DRARITECGLOBAL_COMMON;

/// <summary>
/// The battle's effects, each loaded from TK2D/Effect/ under this manager the first time it is
/// asked for.
/// </summary>
public class EffectManager : Immortal<EffectManager>
{
	private Dictionary<string, GameObject> m_Effects = new Dictionary<string, GameObject>();

	public GameObject GetEffect(string effectName)
	{
		GameObject effect;
		if (!m_Effects.TryGetValue(effectName, out effect) || effect == null)
		{
			effect = Immortal<ResourceManager>.instance.LoadPrefap(TK2DResourcesPath.TK2DPath + "Effect/" + effectName, gameObject);
			m_Effects[effectName] = effect;
		}
		return effect;
	}
}
