/*
 * Plays a sequence of cutscene frames, each a TweenAlpha whose duration Init sets to fDuration.
 * Each next click plays the current tween in reverse and, when it finishes, plays the following
 * one forward. After the last frame it hides both buttons and raises ACTION_FIRSTEVENT once that
 * tween ends. The start button skips straight to the same event.
 */
using UnityEngine;

public class UICartoonPanel : UIPanelBase 
{
	public TweenAlpha[] cartoons;
    public float fDuration = 0.25f;
    public UIButton nextButton;
	public UIButton gameStartButton;
	private int MAXCartoonCount;
	private int currentCount;
	private TweenAlpha currentTween;

	public override void Init()
	{
		base.Init();
		UIEventListener.Get(nextButton.gameObject).onClick = NextButtonClick;
		UIEventListener.Get(gameStartButton.gameObject).onClick = GameStartButtonClick;
		
		currentCount = 0;
		MAXCartoonCount = cartoons.Length;

		Immortal<AudioManager>.instance.PlayBGM("Openning", null, false);

		for(int count = 0; count < MAXCartoonCount; count++)
		{
			cartoons[count].duration = fDuration;
		}
	}

	void NextButtonClick(GameObject go)
	{
		currentTween = cartoons[currentCount];
		currentCount++;
		// With three cartoons, clicks one and two chain to frames 1 and 2. The third click reaches
		// count 3 and hides the buttons, so no further click can index past the array.
		if(MAXCartoonCount == currentCount)
		{
			gameStartButton.gameObject.SetActive(false);
			nextButton.gameObject.SetActive(false);
			currentTween.onFinished.Add(new EventDelegate(nextEvent));

		}
		
		
		else
		{
			currentTween.onFinished.Add(new EventDelegate(cartoons[currentCount].PlayForward));
		}
		
		currentTween.PlayReverse();
	}
	
	void GameStartButtonClick(GameObject go)
	{
		go.SetActive(false);
		nextEvent ();
	}
	
	void nextEvent()
	{
		Immortal<UIStateManager>.instance.ActionEvent(UIStateManager.UI_ACTION.ACTION_FIRSTEVENT);
	}

    public override void OnDestroy()
    {
		if(currentTween != null)
		{
            // Drops the pending onFinished delegates of the current tween so its finish no longer
            // calls into this panel.
            currentTween.onFinished = null;
		}			

        System.GC.Collect();
        Resources.UnloadUnusedAssets();

        base.OnDestroy();
    }
}
