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
    /// <summary>
    /// Registration and removal both use this constant, so its value only has to be unique among
    /// mediators.
    /// </summary>
    public static string NAME = "WakansMediator";

    private WakanView _UI;

    /// <summary>
    /// The data argument is accepted for the module's call but not stored.
    /// </summary>
    public WakanMediator(object data) : base(NAME)
    {
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> ls = new List<string>();

        // Only this name is subscribed, so HandleNotification receives no other notification.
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
    }

    public override void OnRegister()
    {
    }

    public override void OnRemove()
    {
    }
}
