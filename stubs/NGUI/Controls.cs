// Stand-in for NGUI's controls: UIButton, UIImageButton, UIToggle, UITable, UIProgressBar,
// UIScrollBar, UIEventListener (with the game's own SetOnClickEvent and setButtonFunction) and
// NGUITools. A tap reaches UIEventListener as the OnClick message.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
}

public class UIImageButton : MonoBehaviour
{
	public bool isEnabled = true;
}

public class UIToggle : MonoBehaviour
{
	public bool startsActive;

	public bool value { get; set; }

	void Start()
	{
		value = startsActive;
	}
}

// Lays its active children out in a column in name order, each below the one before by the
// height of its widget.
public class UITable : MonoBehaviour
{
	public void Reposition()
	{
		List<Transform> children = new List<Transform>();
		foreach (Transform child in transform)
		{
			if (child.gameObject.activeSelf)
				children.Add(child);
		}
		children.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		float y = 0f;
		foreach (Transform child in children)
		{
			child.localPosition = new Vector3(0f, y, 0f);
			UIWidget widget = child.GetComponent<UIWidget>();
			y -= widget != null ? widget.height : 0f;
		}
	}
}

// A change of value runs the onChange list, as the inspector sets it.
public class UIProgressBar : MonoBehaviour
{
	public List<EventDelegate> onChange = new List<EventDelegate>();
	float m_Value;

	public float value
	{
		get { return m_Value; }
		set
		{
			float before = m_Value;
			m_Value = Mathf.Clamp01(value);
			if (m_Value != before)
			{
				foreach (EventDelegate change in onChange.ToArray())
					change.Execute();
			}
		}
	}
}

public class UIScrollBar : UIProgressBar
{
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;

	// A disabled button takes no touches, so it sends no click.
	void OnClick()
	{
		UIButton button = GetComponent<UIButton>();
		UIImageButton imageButton = GetComponent<UIImageButton>();
		if ((button != null && !button.isEnabled) || (imageButton != null && !imageButton.isEnabled))
			return;
		if (onClick != null)
			onClick(gameObject);
	}

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null)
			listener = go.AddComponent<UIEventListener>();
		return listener;
	}

	public static void SetOnClickEvent(GameObject go, VoidDelegate clickEvent)
	{
		Get(go).onClick = clickEvent;
	}

	public static void setButtonFunction(GameObject[] buttons, VoidDelegate clickEvent)
	{
		foreach (GameObject button in buttons)
			SetOnClickEvent(button, clickEvent);
	}

	public static void setButtonFunction(Component[] buttons, VoidDelegate clickEvent)
	{
		foreach (Component button in buttons)
			SetOnClickEvent(button.gameObject, clickEvent);
	}
}

public static class NGUITools
{
	public static void ParentAddChild(GameObject parent, GameObject child)
	{
		child.transform.parent = parent.transform;
	}
}
