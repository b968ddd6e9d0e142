/*
 * Success popup after a share. The confirm button refreshes the recent-award panel and hides this
 * popup; the other button sends SHARE_GOTO_AWARD_PANEL; SetPopupText sets the message shown.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using ZALMERIOEngine.Utilities;
using ZALMERIOEngine.Log;

public class ShareSuccessfulPanel : PanelUI_Base {
    public UIButton DetermineBtn;//确定按钮
    public UIButton GotoAwardBoxBtn;//进到宝箱

    public UILabel PopupText;//弹框爆的文字
    /// <summary> /c override 
    /// 初始化
    /// </summary>
    protected override void _Init() {

        UIEventListener.Get(DetermineBtn.gameObject).onClick += onClickDetermineBtn;

        UIEventListener.Get(GotoAwardBoxBtn.gameObject).onClick += onClickGotoAwardBoxBtn;
    }
    /// <summary>
	/// 销毁
	/// </summary>
    protected override void _OnDestory() {
    }

    public void onClickDetermineBtn(GameObject go) {
        // The refresh notification is sent before the hide notification.
        Facade.Instance.SendNotification("REFRESH_RECENTLY_AWARD_PANEL");
        Facade.Instance.SendNotification("HIDE_SHARE_SUCCESSFUL_PANEL");
        Logger.Log("点击确定");
    }

    public void onClickGotoAwardBoxBtn(GameObject go) {
        // Only sends the notification; this popup stays open until hidden elsewhere.
        Facade.Instance.SendNotification("SHARE_GOTO_AWARD_PANEL");
        Logger.Log("点击进入宝箱");
    }
    public void SetPopupText(string str) {
        // Replaces the whole label text with the given string.
        PopupText.text = str;
    }
    public void CloseSelf() {
        call_back_closeSelf(selfKeyName);
    }
}
