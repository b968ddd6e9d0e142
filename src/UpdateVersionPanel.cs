/*
 * Version update prompt. InitPanel stores the download URL and the cancel callback, then shows
 * either the single confirm button for a forced update or the confirm/cancel pair otherwise. Both
 * confirm buttons open the stored URL; cancel runs the callback and closes the panel.
 */
using UnityEngine;
using Managers.ModuleData.JsonParserClass;
using System;
using Managers.ModuleData;

public class UpdateVersionPanel : PanelUI_Base {
    public UIButton confirmBtn;

    public UIButton choiceConfirmBtn;
    public UIButton choiceCancelBtn;

    string bundleUrl;
    private Action cancelBtnCallBack;

    protected override void _Init() {
        UIEventListener.Get(confirmBtn.gameObject).onClick += onClickBtnConfirm;
        UIEventListener.Get(choiceConfirmBtn.gameObject).onClick += onClickBtnConfirm;
        UIEventListener.Get(choiceCancelBtn.gameObject).onClick += onClickCancel;
    }
    protected override void _OnDestory() {
        UIEventListener.Get(confirmBtn.gameObject).onClick -= onClickBtnConfirm;
        UIEventListener.Get(choiceConfirmBtn.gameObject).onClick -= onClickBtnConfirm;
        UIEventListener.Get(choiceCancelBtn.gameObject).onClick -= onClickCancel;
    }

    public void InitPanel(string url, VersionType versionType, Action cancelBtnCallBack) {

        // A null or empty url keeps whatever bundleUrl was stored before.
        if (!string.IsNullOrEmpty(url)) {
            bundleUrl = url;            
        }

        this.cancelBtnCallBack = cancelBtnCallBack;

        // Only FORCE_UPDATE hides the cancel choice; any other VersionType shows both choice
        // buttons.
        bool isForceUpdate = versionType == VersionType.FORCE_UPDATE;

        confirmBtn.gameObject.SetActive(isForceUpdate);
        choiceConfirmBtn.gameObject.SetActive(!isForceUpdate);
        choiceCancelBtn.gameObject.SetActive(!isForceUpdate);
    }

    private void onClickBtnConfirm(GameObject go) {
        // Opening the URL leaves the panel open.
        Application.OpenURL(bundleUrl);
    }

    private void onClickCancel(GameObject go) {

        if (cancelBtnCallBack != null) {
            cancelBtnCallBack();
        }
        // The callback runs before the close request.
        CloseSelf();
    }

    public void CloseSelf() {
        call_back_closeSelf(selfKeyName);
    }
}
