/*
 * Tip popup: every _Update copies str_tipInfo into the label, and a tap on the background closes
 * the panel and then runs the optional callback.
 */
using UnityEngine;
using System;
using ZALMERIOEngine.Utilities;

public class TipsPanel : PanelUI_Base {

    private Action _callback;
    public Action callback {
        get {
            return _callback;
        }
        set {
            _callback = value;
        }
    }
    //-----------------------------------------------------
    public UILabel LB_tipInfo;

    public UIButton backGroundBtn;

    /// <summary>
    /// Hidden from the inspector and set by code; a change shows up on the next _Update.
    /// </summary>
    [HideInInspector]
    public string str_tipInfo = string.Empty;
    

    protected override void _Init() {
        UIEventListener.Get(backGroundBtn.gameObject).onClick += onClick;
    }

    public void onClick(GameObject go) {
        CloseSelf();
    }
    //@
    protected override void _OnDestory() {
        UIEventListener.Get(backGroundBtn.gameObject).onClick -= onClick;
        
    }
    //@
    protected override void _Update() {
        if(LB_tipInfo != null) {
            LB_tipInfo.text = str_tipInfo;
        }
    }

    private void CloseSelf() {
        // The close request goes out before the callback is invoked; a null callback is skipped.
        call_back_closeSelf(selfKeyName);
        if(_callback != null) {
            _callback();
        }
    }
};
