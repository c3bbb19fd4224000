// Stand-in for NGUI's tweens: UITweener with TweenAlpha, TweenScale, TweenColor and TweenPosition,
// and EventDelegate for their onFinished callbacks. An enabled tween runs from `from` to `to` over
// `duration` seconds (back from `to` to `from` when played in reverse), then disables itself and
// calls each onFinished delegate.
using System.Collections.Generic;
using UnityEngine;

// Serializable, so that a copy made by Instantiate calls the copy's methods.
[System.Serializable]
public class EventDelegate
{
	public delegate void Callback();

	Callback m_Callback;

	public EventDelegate(Callback call)
	{
		m_Callback = call;
	}

	public void Execute()
	{
		if (m_Callback != null)
			m_Callback();
	}
}

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	float m_Factor;
	bool m_Forward = true;

	void Update()
	{
		float step = duration > 0f ? Time.deltaTime / duration : 1f;
		m_Factor = Mathf.Clamp01(m_Factor + (m_Forward ? step : -step));
		Sample(m_Factor);
		if (m_Factor != (m_Forward ? 1f : 0f))
			return;
		enabled = false;
		if (onFinished != null)
		{
			foreach (EventDelegate finished in onFinished.ToArray())
				finished.Execute();
		}
	}

	public void PlayForward()
	{
		Play(true);
	}

	public void PlayReverse()
	{
		Play(false);
	}

	public void Play(bool forward)
	{
		m_Forward = forward;
		enabled = true;
	}

	public void ResetToBeginning()
	{
		m_Factor = m_Forward ? 0f : 1f;
		Sample(m_Factor);
	}

	protected abstract void Sample(float factor);

	protected static float Lerp(float from, float to, float factor)
	{
		return from + (to - from) * factor;
	}

	protected static Vector3 Lerp(Vector3 from, Vector3 to, float factor)
	{
		return new Vector3(Lerp(from.x, to.x, factor), Lerp(from.y, to.y, factor), Lerp(from.z, to.z, factor));
	}
}

// Fades the UIWidget on its GameObject (or keeps the value itself where there is none).
public class TweenAlpha : UITweener
{
	public float from = 0f;
	public float to = 1f;
	float m_Alpha = 1f;

	public float value
	{
		get { UIWidget widget = GetComponent<UIWidget>(); return widget != null ? widget.alpha : m_Alpha; }
		set { UIWidget widget = GetComponent<UIWidget>(); if (widget != null) widget.alpha = value; else m_Alpha = value; }
	}

	protected override void Sample(float factor)
	{
		value = Lerp(from, to, factor);
	}
}

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;
	Color m_Color = Color.white;

	public Color value
	{
		get { UIWidget widget = GetComponent<UIWidget>(); return widget != null ? widget.color : m_Color; }
		set { UIWidget widget = GetComponent<UIWidget>(); if (widget != null) widget.color = value; else m_Color = value; }
	}

	protected override void Sample(float factor)
	{
		value = new Color(Lerp(from.r, to.r, factor), Lerp(from.g, to.g, factor), Lerp(from.b, to.b, factor), Lerp(from.a, to.a, factor));
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	public Vector3 value
	{
		get { return transform.localScale; }
		set { transform.localScale = value; }
	}

	protected override void Sample(float factor)
	{
		value = Lerp(from, to, factor);
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Vector3 value
	{
		get { return transform.localPosition; }
		set { transform.localPosition = value; }
	}

	protected override void Sample(float factor)
	{
		value = Lerp(from, to, factor);
	}
}
