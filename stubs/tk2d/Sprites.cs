// Stand-in for 2D Toolkit's sprites: tk2dBaseSprite, tk2dSprite and tk2dSpriteCollectionData.
// A sprite keeps its collection; nothing is drawn.
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
	public Material[] materialInsts;
}

public class tk2dBaseSprite : MonoBehaviour
{
	tk2dSpriteCollectionData m_Collection;

	// A sprite given no collection has a blank one of its own, named "", on an asset object
	// (a collection is an asset, not part of the scene).
	public tk2dSpriteCollectionData Collection
	{
		get
		{
			if (m_Collection == null)
			{
				GameObject blank = new GameObject(string.Empty, false);
				m_Collection = blank.AddComponent<tk2dSpriteCollectionData>();
			}
			return m_Collection;
		}
	}

	// Rebuilds the sprite's mesh; the stand-in has none.
	public void ForceBuild()
	{
	}
}

public class tk2dSprite : tk2dBaseSprite
{
}
