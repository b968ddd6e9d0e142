using UnityEngine;

/// <summary>
/// The other half of NetRequestTimeOutManager: what runs before every attempt, the first one and
/// each retry that a tip panel's button starts.
/// </summary>
public partial class NetRequestTimeOutManager
{
    void NetRequest_PreProcess()
    {
        // After a failure the only way back here is the retry button of the tip it opened, and
        // that tip has just closed.
        if (tryFailedTimes > 0 && popedNetTipPanelAmount > 0)
        {
            popedNetTipPanelAmount -= 1;
        }

        // Too many failures in a row: no further attempt, the player is told the app will quit.
        if (tryFailedTimes >= GameConfig.netRequestContinueFailTimes)
        {
            popedNetTipPanelAmount += 1;
            GameObject _tipPanel = PanelUIManager.instance.ShowUIPanel(ResConfig.PopPanel_SureTip);
            TipBoard_sure _tipPanelScriptics = _tipPanel.GetComponent<TipBoard_sure>();
            _tipPanelScriptics.selfDepthType = PanelUIManager.DepthType.NetExcTip;
            _tipPanelScriptics.isSystemQuit = true;
            _tipPanelScriptics.str_tipInfo = GameConfig.tryNetRequestFailToMaxTimesStr;
            _tipPanelScriptics.Action_OnClick_btn_sure = Application.Quit;
            return;
        }

        // The overlay slot is static: a request that starts while another one waits keeps the
        // overlay already shown instead of stacking a second full-screen one.
        if (showPinkMask && pb_netWaiting == null)
        {
            pb_netWaiting = PanelUIManager.instance.ShowUIPanel(ResConfig.NetWaiting_PANEL);
        }

        Begin_NetRequest();
    }
}
