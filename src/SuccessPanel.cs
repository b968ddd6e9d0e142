/*
 * Short-lived success panel. On _Init it increments MyAwardNum on the MainSceneProxy and starts a
 * coroutine that sends HIDE_SUCCESS_PANEL after waitTime seconds.
 */
using UnityEngine;
using System.Collections;

using PureMVC.Interfaces;
using PureMVC.Patterns;
using Game.Common.data;
using Managers.ModuleData.JsonParserClass;
using Game.Common.tools;
using ZALMERIOEngine.Collections;
using ZALMERIOEngine.Log;
using ZALMERIOEngine.Utilities;
using ZALMERIOEngine.Coroutine;

using Game.Module.TreasureBox;

public class SuccessPanel : PanelUI_Base {
    /// <summary>
    /// Delay in seconds before the hide notification, set in the inspector.
    /// </summary>
    public float waitTime;

    public MainSceneProxy proxy
    {
        get
        {
            // Fetched from the facade on every access; the as cast gives null if the registered
            // object is not a MainSceneProxy.
            return Facade.Instance.RetrieveProxy(MainSceneProxy.NAME) as MainSceneProxy;
        }
    }
    //---------------------------------------------[override function]
    protected override void _Init() {
        StartCoroutine(HideSelfPanel(waitTime));

        proxy.MyAwardNum++;
    }

    IEnumerator HideSelfPanel(float WaitTime)
    {
        yield return new WaitForSeconds(WaitTime);
        Facade.Instance.SendNotification("HIDE_SUCCESS_PANEL");
    }

    //@
    public void CloseSelf() {
        call_back_closeSelf(selfKeyName);
    }
};
