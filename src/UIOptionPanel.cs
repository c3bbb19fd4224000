/*
 * Options popup. Init loads the saved BGM and SFXVOICE volumes into the scroll bars, wires the
 * close, more, about, quit and help buttons and shows the platform version. BGSoundTrigger and
 * SFXVoiceSoundTrigger save a slider value and push it to the live audio sources, while ShutDownBG
 * and ShutDownSFX only store 0. The about and help texts are shown one at a time.
 */
using UnityEngine;

public class UIOptionPanel : UIPanelBase {

    public UIButton popupCloseBtn;

    public UIButton morBtn;
    public UIButton aboutBtn;
    public UIButton quitBtn;
    public UIButton helpBtn;
    public UILabel versionLabel;
    public GameObject more_text;
    public GameObject help_text;
    public UIScrollBar bgSoundScrollBar;
    public UIScrollBar sfxVoiceSoundScrollBar;
    public TweenScale tweenScaleRoot;

    public override void Init()
    {
        base.Init();

        // 팝업 닫기 이벤트 리스너 생성
        UIEventListener.Get(popupCloseBtn.gameObject).onClick = PopupClose;
        
        // UIIntroPanel writes these keys with 0.8 and 1.0 when it starts.
        bgSoundScrollBar.value = Singleton<DataManager>.instance.GetFloatData(DRARITECGLOBAL_COMMON.DataKey.BGM);
        sfxVoiceSoundScrollBar.value = Singleton<DataManager>.instance.GetFloatData(DRARITECGLOBAL_COMMON.DataKey.SFXVOICE);
        UIEventListener.Get(morBtn.gameObject).onClick = MoreClickEvent;
        UIEventListener.Get(aboutBtn.gameObject).onClick = AboutClickEvent;
        UIEventListener.Get(quitBtn.gameObject).onClick = QuitClickEvent;
        UIEventListener.Get(helpBtn.gameObject).onClick = HelpClickEvent;
        versionLabel.text = Singleton<Platform>.instance.version;
        // Both info texts start hidden until about or help is clicked.
        more_text.SetActive(false);
        help_text.SetActive(false); 
    }
    /// <summary>
    /// Only changes the stored value; a playing BGM source keeps its volume until BGSoundTrigger
    /// runs.
    /// </summary>
    public void ShutDownBG()
    {
        Singleton<DataManager>.instance.SaveData(DRARITECGLOBAL_COMMON.DataKey.BGM, 0);
    }
    public void ShutDownSFX()
    {
        Singleton<DataManager>.instance.SaveData(DRARITECGLOBAL_COMMON.DataKey.SFXVOICE, 0);
    }
    /// <summary>
    /// Replays a pop-in scale from 0.5 to 1.05 on x and y over 0.2 s every time the panel is
    /// enabled, not only on first show.
    /// </summary>
    void OnEnable()
    {
        if(tweenScaleRoot != null)
        {
            Vector3 from = Vector3.right * 0.5f + 
                Vector3.up * 0.5f;

            Vector3 to = Vector3.right * 1.05f + 
                Vector3.up * 1.05f;

            float duration = 0.2f;
            NGUIHelper.SetTweenScale(tweenScaleRoot, from, to, duration);
        }
    }
    public void BGSoundTrigger()
    {
        if(bgSoundScrollBar != null)
        {
            // Saves first and then reads the value back, so the live volume equals what was
            // stored.
            Singleton<DataManager>.instance.SaveData(DRARITECGLOBAL_COMMON.DataKey.BGM, bgSoundScrollBar.value);
 
            if(Immortal<AudioManager>.instance.bgmSoundObj != null)
                Immortal<AudioManager>.instance.bgmSoundObj.volume = Singleton<DataManager>.instance.GetFloatData(DRARITECGLOBAL_COMMON.DataKey.BGM);
        }
    }
    
    public void SFXVoiceSoundTrigger()
    {
        if(sfxVoiceSoundScrollBar != null)
        {
            Singleton<DataManager>.instance.SaveData(DRARITECGLOBAL_COMMON.DataKey.SFXVOICE, sfxVoiceSoundScrollBar.value);
            // Applies the stored SFX volume to every entry of souundObjectList. A null or empty
            // list leaves nothing to update.
            if(Immortal<AudioManager>.instance.souundObjectList != null && Immortal<AudioManager>.instance.souundObjectList.Count > 0)
            {
                for(int count = 0; count < Immortal<AudioManager>.instance.souundObjectList.Count; count++)
                {
                    Immortal<AudioManager>.instance.souundObjectList[count].volume = Singleton<DataManager>.instance.GetFloatData(DRARITECGLOBAL_COMMON.DataKey.SFXVOICE);
                }
            }            
        }
    }

    void QuitClickEvent(GameObject go)
    {
        Debug.Log("退出");
        // Passes the command name to the native plugin; the panel does nothing else on quit.
        Plugin.CallFunctionNoReturn("ExitGame");
    }

    void MoreClickEvent(GameObject go)
    {
        Debug.Log("更多");
        Plugin.CallFunctionNoReturn("MoreGame");
    }

    void AboutClickEvent(GameObject go)
    {
        Debug.Log("关于");

        // Shows the about text and hides help, so at most one of them is visible.
        more_text.SetActive(true);
        help_text.SetActive(false);
    }

    void HelpClickEvent(GameObject go)
    {
        Debug.Log("帮助");
        help_text.SetActive(true);
        more_text.SetActive(false);
    }
    
    public override void OnDestroy()
    {
        base.OnDestroy();
    }
    
}
