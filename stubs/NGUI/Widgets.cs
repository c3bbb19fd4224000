// Stand-in for NGUI's widgets: UIWidget, UISprite, UILabel, UIAtlas and UISpriteAnimation.
// They keep what the game sets (text, sprite name, colour, depth); nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth;
	public int width = 100;
	public int height = 100;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	// Sizes the widget to its sprite or text; the stand-in has no art to measure.
	public void MakePixelPerfect()
	{
	}
}

public class UISprite : UIWidget
{
	public string spriteName = "";
	public float fillAmount = 1f;

	public UIAtlas atlas { get; set; }
}

public class UILabel : UIWidget
{
	public string text = "";
	public int fontSize = 16;
}

public class UIAtlas : MonoBehaviour
{
}

// Steps through the atlas sprites named namePrefix + frame number; the stand-in atlas lists no
// sprites, so it keeps the prefix and the time played since Reset, in real time when isRealTIme.
public class UISpriteAnimation : MonoBehaviour
{
	public string namePrefix = "";
	public bool isRealTIme;
	float m_PlayTime;

	public UISprite Sprite
	{
		get
		{
			UISprite sprite = GetComponent<UISprite>();
			if (sprite == null)
				sprite = gameObject.AddComponent<UISprite>();
			return sprite;
		}
	}

	void Update()
	{
		m_PlayTime += isRealTIme ? Time.unscaledDeltaTime : Time.deltaTime;
	}

	public void Reset()
	{
		m_PlayTime = 0f;
	}
}
