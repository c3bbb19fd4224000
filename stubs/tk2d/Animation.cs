// Stand-in for 2D Toolkit's sprite animation: tk2dSpriteAnimator, tk2dSpriteAnimation and
// tk2dSpriteAnimationClip. Play looks the clip up by name in the animator's library and keeps it.
using UnityEngine;

public class tk2dSpriteAnimationClip
{
	public string name = "";
	public float fps = 30f;
}

public class tk2dSpriteAnimation : MonoBehaviour
{
	public tk2dSpriteAnimationClip[] clips;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;

	public tk2dSpriteAnimation Library { get; set; }

	public tk2dSpriteAnimationClip CurrentClip { get; private set; }

	public void Play(string name)
	{
		CurrentClip = null;
		if (Library == null || Library.clips == null)
			return;
		foreach (tk2dSpriteAnimationClip clip in Library.clips)
		{
			if (clip.name == name)
			{
				CurrentClip = clip;
				return;
			}
		}
	}
}
