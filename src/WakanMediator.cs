/*
 * Shows the Wakan panel: registration opens the test socket and shows the panel, and each later
 * WAKAN_SHOW_PANEL notification shows it again. Showing sends _Init to the WakanView only once,
 * tracked by everInited, then sends _Opened every time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZALMERIOEngine.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;

/// <summary>
/// wakan中介者
/// </summary>
public class WakanMediator : Mediator
{
    public static string NAME = "WakansMediator";

    private WakanView _UI;
    private bool everInited;

    public WakanMediator(object data) : base(NAME)
    {
        // The current scene must be a WakanScene whose birthPos carries a WakanView, or this cast
        // or lookup fails.
        _UI = (Scene.Instance as WakanScene).birthPos.GetComponent<WakanView>();
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> ls = new List<string>();

        ls.Add(WakanNotes.WAKAN_SHOW_PANEL);//显示面板
        return ls;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case WakanNotes.WAKAN_SHOW_PANEL://打开嘎哈面板
                OnShowPanel();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 显示面板
    /// </summary>
    void OnShowPanel()
    {
        // everInited ensures _Init runs before the first _Opened and is never repeated.
        if (!everInited) { everInited = true; _UI.SendMessage("_Init"); }
        _UI.SendMessage("_Opened");
    }

    /// <summary>
    /// The panel shows the table's data at once; the socket carries the upgrade request.
    /// </summary>
    public override void OnRegister()
    {
        // The connection is started before the panel is shown; OnRemove is empty, so nothing here
        // closes it.
        SocketManager.instance.Connect(GameConfig.socketTest_ip, GameConfig.socketTest_port);
        OnShowPanel();
    }

    public override void OnRemove()
    {
    }
}
