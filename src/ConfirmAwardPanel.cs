/*
 * Asks the user to confirm an award claim and submits the contact details already held in
 * MainSceneProxy.awardMsgUp. Confirm builds a prize-info update request and sends it through
 * MainSceneCommand. The callback branches on the reply code to show a success panel, a separate
 * panel for code 1005, or a tips panel with the server message that leads back to the award panel.
 * Cancel only hides this panel.
 */
using UnityEngine;
using Game.Common.tools.WWWTool;
using Managers.ModuleData;

public class ConfirmAwardPanel : PanelUI_Base {

    public UIButton btnCancel;
    public UIButton btnConfirm;

    /// <summary>
    /// Hidden after every callback, whatever the reply.
    /// </summary>
    public GameObject popup; // 停止动画

    public MainSceneProxy proxy {
        get { return PureMVC.Patterns.Facade.Instance.RetrieveProxy(MainSceneProxy.NAME) as MainSceneProxy; }
    }

	protected override void _Init()
	{
        UIEventListener.Get(btnCancel.gameObject).onClick += onClickBtnCancel;
        UIEventListener.Get(btnConfirm.gameObject).onClick += onClickBtnConfirm;
    }

    /// <summary>
    /// Lets other code trigger the same cancel action as a button click.
    /// </summary>
    public void onClickBtnCancel() {
        onClickBtnCancel(btnCancel.gameObject);
    }

    void onClickBtnCancel(GameObject go)
    {
        PureMVC.Patterns.Facade.Instance.SendNotification("HIDE_CONFIRM_AWARD_PANEL");

    }

    void onClickBtnConfirm(GameObject go)
    {
		// Every field is copied from awardMsgUp, so it must be filled before confirm is pressed.
		// The customer ID comes from the app config.
		ReqDoUpdatePrizeInfoData reqData	= new ReqDoUpdatePrizeInfoData(doUpdatePrizeInfoCallback);
		reqData.contact						= proxy.awardMsgUp.contact;
		reqData.mobile						= proxy.awardMsgUp.mobile;
		reqData.address						= proxy.awardMsgUp.address;
		reqData.email						= proxy.awardMsgUp.email;
		reqData.prizeId						= proxy.awardMsgUp.prizeId;
		reqData.prizeCode					= proxy.awardMsgUp.prizeCode;
		reqData.customerId					= GameConfig.AppID;
		PureMVC.Patterns.Facade.Instance.SendNotification(MainSceneCommand.NAME, reqData, "Request_doUpdatePrizeInfo");
    }

    void doUpdatePrizeInfoCallback(object obj = null ) {
        if (obj != null && obj is Managers.ModuleData.JsonParserClass.DoUpdatePrizeInfo_json) {
            Managers.ModuleData.JsonParserClass.DoUpdatePrizeInfo_json json = obj as Managers.ModuleData.JsonParserClass.DoUpdatePrizeInfo_json;
            // On 1001 the prize code returned by the server is stored back into awardMsgUp before
            // the success panel is shown. If the proxy holds no awardMsgUp, one is created first.
            if (json.code != null && json.code.Equals("1001")) {
                if (proxy.awardMsgUp == null) {
                    proxy.awardMsgUp = new AwardMsgUp();
                }
                proxy.awardMsgUp.prizeCode = json.data.prizeCode;
                PureMVC.Patterns.Facade.Instance.SendNotification("SHOW_SUCCESS_PANEL");
            }
            else if (json.code != null && json.code.Equals("1005"))  // 时间限制
            {
                PureMVC.Patterns.Facade.Instance.SendNotification("SHOW_JUST_ONLY_AWARD_PANEL");
            }
            else
            {
                // Any other code, or a missing one, shows the server message in a tips panel whose
                // callback opens the award panel.
                GameObject panelObj = PanelUIManager.instance.ShowUIPanel(ResConfig.GUI_TipsPanel);
                if (panelObj != null)
                {
                    TipsPanel panel = panelObj.GetComponent<TipsPanel>();
                    if (panel != null)
                    {
                        panel.str_tipInfo = json.msg;
                        panel.callback = goToAwardPanel;
                    }
                }
            }
        }
        if (popup != null) {
            popup.SetActive(false);
        }
    }

    void goToAwardPanel() {
        PureMVC.Patterns.Facade.Instance.SendNotification("SHOW_AWARD_PANEL");
    }

    protected override void _OnDestory()
    {
        UIEventListener.Get(btnCancel.gameObject).onClick -= onClickBtnCancel;
        UIEventListener.Get(btnConfirm.gameObject).onClick -= onClickBtnConfirm;
    }

    public void CloseSelf()
    {
        call_back_closeSelf(selfKeyName);
    }

}
