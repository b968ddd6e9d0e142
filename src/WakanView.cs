/*
 * Opens the wakan screen with its talk and upgrade sub-panels, which swap with each other through
 * the Flush methods.
 */
using UnityEngine;

using PureMVC.Interfaces;
using PureMVC.Patterns;
using ZALMERIOEngine;
using ZALMERIOEngine.Managers.Helper;
using ZALMERIOEngine.Managers;
using Debug = ZALMERIOEngine.Log.Logger;



public class WakanView : MonoBehaviour
{
    #region UI vars
    //main panel
    public GameObject mainPanel;
    public GameObject panel_talk;
    public GameObject panel_upgrade;

    private PanelCon_talk scri_PanelCon_talk;
    private PanelCon_upgrade scri_PanelCon_upgrade;
    #endregion
    #region functions
    private void _Init()
    {
        mainPanel.gameObject.SetActive(true);

        scri_PanelCon_talk = panel_talk.GetComponent<PanelCon_talk>();
        scri_PanelCon_upgrade = panel_upgrade.GetComponent<PanelCon_upgrade>();

        // Both controllers run SelfStart before the upgrade panel is hidden, so it has subscribed
        // to upgrade results and filled its labels by then.
        scri_PanelCon_talk.SelfStart();
        scri_PanelCon_upgrade.SelfStart();

        //升级面板关闭
        panel_upgrade.SetActive(false);
    }

    /// <summary>
    /// The Flush methods only work after _Init has stored the two controllers.
    /// </summary>
    public void FlushPannelInfo_talk()
    {
        scri_PanelCon_talk.FlushCurPanelShowInfos();
    }

    public void FlushPannelInfo_upgrade()
    {
        scri_PanelCon_upgrade.FlushCurPanelShowInfos();
    }


    public void OnClosePanel()
    {
        // Sends WAKAN_SHOW_PANEL with no body or type.
        PureMVC.Patterns.Facade.Instance.SendNotification("WAKAN_SHOW_PANEL");
    }
    private void _Opened()
    {

    }
    #endregion
}
