/*
 * Intro panel. Start writes the one-time init key and default volumes, then advances the UI state
 * at once. The coroutines form a fade chain: background in, logo in, a 2 s hold, then the logo
 * fading out while the background fades out, ending with the same state change as Start.
 */
using UnityEngine;
using System.Collections;

public class UIIntroPanel : UIPanelBase {

    [SerializeField]
    public UISprite whiteTextures;
    [SerializeField]
    public UISprite draritecTextures;

    void Start()
    {
        Singleton<DataManager>.instance.SaveData(DRARITECGLOBAL_COMMON.DataKey.AllGameInfoOnlyOnceInit, 1);
        if(Singleton<DataManager>.instance.GetIntData(DRARITECGLOBAL_COMMON.DataKey.AllGameInfoOnlyOnceInit) == 0)
        {
            Singleton<DataManager>.instance.AllRegistDestroy();
            Singleton<DataManager>.instance.SaveData(DRARITECGLOBAL_COMMON.DataKey.AllGameInfoOnlyOnceInit, 1);
        }
           
        // Writes BGM 0.8 and SFXVOICE 1.0 each time the panel starts; UIOptionPanel reads these
        // keys into its sliders.
        Singleton<DataManager>.instance.SaveData(DRARITECGLOBAL_COMMON.DataKey.BGM, 0.8f);
        Singleton<DataManager>.instance.SaveData(DRARITECGLOBAL_COMMON.DataKey.SFXVOICE, 1.0f);
        
        Immortal<UIStateManager>.instance.ActionEvent(UIStateManager.UI_ACTION.ACTION_NEXT);
        AnimationEndSuccess();
    }
    IEnumerator BackGroundFadeIn()
    {
        // Raises alpha by 0.01 per frame, about 100 frames from 0, and stops once alpha passes
        // 1.0.
        while(whiteTextures.alpha <= 1.0f)
        {
            yield return null;
            whiteTextures.alpha += 0.01f;
        }
        
        StartCoroutine("DrariTecFadeIn");
        
    }
    
    IEnumerator BackGroundFadeOut()
    {
        while(whiteTextures.alpha > 0.0f)
        {
            yield return null;
            whiteTextures.alpha -= 0.01f;
        }
        
        // Same transition and completion call as Start.
        Immortal<UIStateManager>.instance.ActionEvent(UIStateManager.UI_ACTION.ACTION_NEXT);
        AnimationEndSuccess();
    }
    
    IEnumerator DrariTecFadeIn()
    {
        while(draritecTextures.alpha <= 1.0f)
        {
            yield return null;
            draritecTextures.alpha += 0.01f;

        }
        StartCoroutine("DrariTecFadeOut");
    }
    
    IEnumerator DrariTecFadeOut()
    {
        yield return new WaitForSeconds(2.0f);
        bool isOnlyOnceStartCoroutine = false;
        while(draritecTextures.alpha > 0.0f)
        {
            yield return null;

            // When the logo reaches 0.2 alpha, about 20 frames before it is gone, starts the
            // background fade-out. The flag stops later frames from starting it again.
            if(draritecTextures.alpha <= 0.2f && isOnlyOnceStartCoroutine == false)
            {
                isOnlyOnceStartCoroutine = true;
                StartCoroutine("BackGroundFadeOut");
            }
            draritecTextures.alpha -= 0.01f;
        }
    }
    
}
