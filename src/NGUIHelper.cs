/*
 * Static helpers for NGUI text formatting, tweens and toggle lookup.
 */
using UnityEngine;
using System.Collections.Generic;

public class NGUIHelper
{
	public static string ReturnNumberAddComma(int number)
	{
		// "#,0" groups thousands with the current culture's separator, so 12345 gives "12,345" in
		// an English culture.
		return string.Format("{0:#,0}", number);
	}

	public static string ReturnTimeAddComma(int seconds)
	{
		// Minutes are not capped: 125 gives "02:05" and 6000 gives "100:00".
		return string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
	}

	public static string StringListFormat<T>(string format, List<T> values)
	{
		// Each value is boxed to object so the list fills {0}, {1} and so on in order.
		return string.Format(format, values.ConvertAll(value => (object)value).ToArray());
	}

	public static void SetTweenScale(TweenScale tween, Vector3 from, Vector3 to, float duration)
	{
		tween.from = from;
		tween.to = to;
		PlayTween(tween, duration);
	}

	public static void SetTweenColor(TweenColor tween, Color from, Color to, float duration)
	{
		tween.from = from;
		tween.to = to;
		PlayTween(tween, duration);
	}

	public static void ResetUITween(UITweener tween, bool isPlay, bool isReset, float delay)
	{
		if (isReset)
		{
			tween.ResetToBeginning();
		}
		if (isPlay)
		{
			// PlayForward is called by name after delay seconds.
			tween.Invoke("PlayForward", delay);
		}
		else
		{
			tween.enabled = false;
		}
	}

	public static UIToggle FindButton(UIToggle[] buttons, string buttonName)
	{
		UIToggle found = null;
		foreach (UIToggle button in buttons)
		{
			UIImageButton imageButton = button.GetComponent<UIImageButton>();
			if (imageButton != null)
			{
				// Every button that has a UIImageButton is re-enabled, not only the one found.
				// When several share the name, the last one wins.
				imageButton.isEnabled = true;
			}
			if (button.name == buttonName)
			{
				found = button;
			}
		}
		return found;
	}

	private static void PlayTween(UITweener tween, float duration)
	{
		tween.duration = duration;
		tween.PlayForward();
		// Reset after PlayForward so the tween starts again from its from value.
		tween.ResetToBeginning();
	}
}
