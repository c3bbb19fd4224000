/*
 * Small loading panel that unloads unused assets and forces a garbage collection before each base
 * initialiser runs.
 */
using UnityEngine;
using System;

public class UILittleLoadingPanel : UIPanelBase {

    public override void Awake_Init()
    {
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        base.Awake_Init();
    }

    public override void Init() {
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        base.Init();
    }

    /// <summary>
    /// Empty override, so PopupClose does nothing for this panel.
    /// </summary>
    protected override void PopupClose(GameObject go) {
        
    }
    
    void Update()
    {
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }
}
