/*
 * Shows a notice whose back button sends HIDE_NOTICE_PANEL; CloseSelf closes the panel through the
 * base class, using this panel's selfKeyName.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class NoticePanel : PanelUI_Base
{
    /// <summary>
    /// 返回按钮
    /// </summary>
    public UIButton btnLeft;

    protected override void _Init()
    {
        UIEventListener.Get(btnLeft.gameObject).onClick += onClickBtnCancel;
    }

    private void onClickBtnCancel(GameObject go)
    {
        Facade.Instance.SendNotification(MainSceneNotes.HIDE_NOTICE_PANEL);
    }

    public void CloseSelf()
    {
        call_back_closeSelf(selfKeyName);
    }
}
