/*
 * Base for panels. Unity's Awake and Start call the virtual Awake_Init and Init.
 * AnimationEndSuccess closes through the overridable PopupClose, which by default destroys the
 * panel's object. SetBG lazily adds a black BG child with a collider, and each call resets its
 * alpha and depth.
 */
using UnityEngine;

public class UIPanelBase : MonoBehaviour
{
	public float baseBgAlpha = 0.6f;

	private GameObject m_BG;

	void Awake()
	{
		Awake_Init();
	}

	void Start()
	{
		Init();
	}

	public virtual void Awake_Init()
	{
	}

	public virtual void Init()
	{
	}

	public virtual void OnDestroy()
	{
	}

	protected virtual void PopupClose(GameObject go)
	{
		Destroy(gameObject);
	}

	public void AnimationEndSuccess()
	{
		PopupClose(gameObject);
	}

	public GameObject SetBG(float alpha, int depth)
	{
		if (m_BG == null)
		{
			m_BG = new GameObject("BG");
			m_BG.transform.parent = transform;
			m_BG.transform.localPosition = Vector3.zero;
			m_BG.AddComponent<BoxCollider>();
			m_BG.AddComponent<UISprite>().color = Color.black;
		}
		UISprite sprite = m_BG.GetComponent<UISprite>();
		sprite.alpha = alpha;
		sprite.depth = depth;
		return m_BG;
	}
}
