/*
 * Loading screen with a progress bar and one random tip. Awake_Init empties the bar and fills the
 * tip label before callers start pushing progress.
 */
using UnityEngine;
using System;

public class UIAsyncLoadingPanel : UIPanelBase {

    public UIProgressBar progressBar;
    public UILabel tips;

    public override void Awake_Init()
    {
        base.Awake_Init();
        // The bar starts empty because progressBarValueRefresh adds to it rather than setting it.
        progressBar.value = 0.0f;
        tips.text = Show_Tips();
    }

    public override void Init() {
        base.Init();
    }
    
    /// <summary>
    /// Callers pass increments, which are added to the current value. progressBar100Refresh then
    /// forces the bar to full.
    /// </summary>
    public void progressBarValueRefresh(float value)
    {
        progressBar.value += value;
    }
    public void progressBar100Refresh()
    {
        progressBar.value = 1.0f;
    }

    string Show_Tips()
    {
        var contents = Resources.Load("Tables/Tips") as TextAsset;
        
        string[] strArray = contents.text.Split('|');
        
        // int Random.Range excludes the upper bound, so with three '|'-separated tips the index is
        // 0, 1 or 2.
        int index = UnityEngine.Random.Range(0,strArray.Length);
        
        return strArray[index];
        
    }
    
}
