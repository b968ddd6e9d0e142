/*
 * Share-failure popup. Its button sends HIDE_SHARE_FAILURE_PANEL, and the panel also closes itself
 * two seconds after _Init.
 */
using UnityEngine;
using PureMVC.Patterns;
using ZALMERIOEngine.Log;
using ZALMERIOEngine.Utilities;
using PureMVC.Interfaces;

public class ShareFailurePanel : PanelUI_Base {
    public UIButton PopupBtn;//弹出按钮
    public bool ColseKey = true;
    
    /// <summary> /c override 
    /// 初始化
    /// </summary>
    protected override void _Init() {
        ColseKey = true;

        UIEventListener.Get(PopupBtn.gameObject).onClick += onClickDetermineBtn;

        /// 自动关闭
        StartCoroutine(DelayCall.DoAfter(2f, CloseSelf));
    }
    /// <summary>
	/// 销毁
	/// </summary>
    protected override void _OnDestory() {
    }

    public void onClickDetermineBtn(GameObject go) {
        Facade.Instance.SendNotification("HIDE_SHARE_FAILURE_PANEL");
        Logger.Log("点击弹出框");
    }

    public void CloseSelf() {
        // ColseKey lets the close run once: the first call closes the panel and later calls do
        // nothing, and _Init re-arms the flag.
        if (ColseKey) {
            ColseKey = false;
            call_back_closeSelf(selfKeyName);
        }
    }
}
