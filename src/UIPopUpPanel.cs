/*
 * Reusable two-button dialog. Awake_Init binds OK and cancel, then a caller passes title, body and
 * optional handlers through SetData, as UICharacterSelectPanel does after ShowPanel. Each button
 * runs its stored handler, if any, and then closes through AnimationEndSuccess.
 */
using UnityEngine;

public class UIPopUpPanel : UIPanelBase {

    public enum PopUpType
    {
        None,           /// 버튼 2개를 이용
        Message,       /// 버튼1개
    }

    public UIButton OKButton;
    public UIButton CancelButton;
    public UILabel TitleLabel;
    public UILabel ExplanationLabel;


    // 델리게이트
    UIEventListener.VoidDelegate mEvent;               // 부모 리스너
    /// <summary>
    /// Handlers saved by SetData. Either may be null, in which case that button only closes the
    /// popup.
    /// </summary>
    UIEventListener.VoidDelegate mCancelEvent;               // 부모 리스너

    public override void Awake_Init()
    {
        base.Awake_Init();
        // 각 버튼에 클릭 이벤트 등록
        UIEventListener.Get(OKButton.gameObject).onClick = ClickEvent;
        UIEventListener.Get(CancelButton.gameObject).onClick = CancelClickEvent;
    }

    /// <summary>
    /// Back-close destroys the popup, except while the UI state is character select or main game,
    /// where it stays open.
    /// </summary>
    protected override void PopupClose(GameObject go) {
        if(Immortal<UIStateManager>.instance.FSM.Current_State != UIStateManager.UI_STATE.STATE_CHARACTERSELECT 
           && Immortal<UIStateManager>.instance.FSM.Current_State != UIStateManager.UI_STATE.STATE_MAINGAME)
        {
            Destroy(gameObject); // 팝업 닫기
        }
    }
    


    

    // 타입 별로 데이터 전달
    public void SetData(PopUpType _type, UIEventListener.VoidDelegate _event, 
                        UIEventListener.VoidDelegate _cancelEvnet, params object[] _values)
    {
        // Needs a title and a body. With fewer values it returns before touching labels or
        // handlers, so handlers from an earlier SetData stay in place.
        if(_values.Length < 2)
        {
            
            return;
        }

        // Values are formatted with "{0}", so numbers or other objects work as well as strings.
        TitleLabel.text = string.Format("{0}", _values[0]);
        ExplanationLabel.text = string.Format("{0}", _values[1]);


        switch (_type)
        {
        case PopUpType.None:
            break;
        case PopUpType.Message:
            CancelButton.gameObject.SetActive(false);
            Vector3 pos = OKButton.transform.position;
           
            // Message mode hides cancel and centres OK between both positions; OK at x -100 and
            // cancel at 100 put OK at 0.
            OKButton.transform.position = (pos + CancelButton.transform.position) * 0.5f;
            break;
        }

        mEvent = _event;
        mCancelEvent = _cancelEvnet;
    }

    /// <summary>
    /// Only the explanation label changes size; the title keeps its own.
    /// </summary>
    public void SetFontSize(int size)
    {
        ExplanationLabel.fontSize = size;
    }
    
    // Event Method
    void ClickEvent(GameObject go)
    {
        // 부모 리스너로 이벤트 전달
        if (mEvent != null)
        {
            mEvent(go);
        }

        AnimationEndSuccess();
    }

    void CancelClickEvent(GameObject go)
    {
        // 부모 리스너로 이벤트 전달
        if (mCancelEvent != null)
        {
            mCancelEvent(go);
        }

        AnimationEndSuccess();        
    }
}
