/*
 * Wraps a network request with a wait panel, a timeout and an error tip. Start_NetRequest stores
 * the request and failure callbacks, then calls NetRequest_PreProcess. Begin_NetRequest runs the
 * request and starts a coroutine that calls Timeout_NetRequest after GameConfig.timeout_time
 * seconds. End_NetRequest is called when the reply arrives: it removes the shared wait panel,
 * stops the timeout coroutine and, on failure, shows a tip panel. tryFailedTimes counts
 * consecutive failures; when autoReRequest is on, the tip's confirm button calls
 * NetRequest_PreProcess again.
 */
using System.Collections;
using System;
using UnityEngine;

public partial class NetRequestTimeOutManager
{

    /// <summary>
    /// 如果弹出提示窗体的话
    /// </summary>
    public static int popedNetTipPanelAmount = 0;

    /// <summary>
    /// 等待后台返回的协程
    /// </summary>
    Task_coroutine tc_Timeout_NetRequest;


    /// <summary>
    /// 监测的回调委托
    /// </summary>
    System.Action callback_netRequest;

    /// <summary>
    /// 与服务器连接出现异常
    /// </summary>
    System.Action callback_StopNetRequest;

    System.Collections.IEnumerator coroutine_netRequestBake;

    /// <summary>
    /// 添加网络异常类型
    /// </summary>
    public enum NetExceType
    {
        NetLinkExce, /* 因网络原因造成的链接不上服务器 */
        NetServerExce, /* 服务器异常 */
        NetDataUnValid, /* 与接收数据相关*/
    }

    /// <summary>
    /// 协程，会等待10秒，如果10秒内没有返回，则按超时处理
    /// </summary>
    /// <returns></returns>
    IEnumerator Cortine_Timeout_NetRequest()
    {
        // The wait length comes from GameConfig.timeout_time; if the coroutine is stopped first,
        // Timeout_NetRequest never runs.
        yield return new WaitForSeconds(GameConfig.timeout_time);
        Timeout_NetRequest();
    }
    
    /// <summary>
    /// 是否显示粉红色遮罩
    /// </summary>
    bool showPinkMask = true;

    /// <summary>
    /// 是否允许自动重连
    /// </summary>
    bool autoReRequest = true;

    public int tryFailedTimes = 0;

    /// <summary>
    /// Passing false keeps the tip panels' confirm buttons from retrying the request.
    /// </summary>
    public NetRequestTimeOutManager(bool _autoReRequest = true)
    {
        autoReRequest = _autoReRequest;
    }

    /// <summary>
    /// 开始监听网络请求
    /// </summary>
    /// <param name="_startNetRequest"> 需要进行监听的网络请求</param>
    /// <param name="_stopNetRequest">与服务器连接出现异常</param>
    public void Start_NetRequest( System.Action _startNetRequest, System.Action _stopNetRequest)
    {
        callback_netRequest = _startNetRequest;
        callback_StopNetRequest = _stopNetRequest;
        NetRequest_PreProcess();
    }

    /// <summary>
    /// 手动终止请求 (并不会执行callback_StopNetRequest回调)
    /// </summary>
    public void End_NetRequest(bool _success , string infoTip = "" , NetRequestTimeOutManager.NetExceType exceType = NetRequestTimeOutManager.NetExceType.NetLinkExce , string debuginfo="")
    {
        // pb_netWaiting is static and shared by every instance, so this clears whichever wait
        // panel is showing.
        if (pb_netWaiting != null)
        {
            pb_netWaiting.GetComponent<NetWaitingUI>().DestroySelf();
            pb_netWaiting = null;
        }
        // Stopping the timer here keeps a later timeout from showing a second tip after the reply
        // has been handled.
        if (tc_Timeout_NetRequest != null) tc_Timeout_NetRequest.Stop();

        if (!_success)
        {
            // This static count is incremented here and in Timeout_NetRequest, once per tip panel
            // shown.
            popedNetTipPanelAmount += 1;
            GameObject _tipPanel = PanelUIManager.instance.ShowUIPanel("Prefabs/PanelUI/Pop_TipUI/SocketAbnormity/PopPanel_NetTip_Exce");
            TipBoard_NetExce _tipPanelScriptics = _tipPanel.GetComponent<TipBoard_NetExce>();
            if (_tipPanelScriptics != null)
            {
                _tipPanelScriptics.str_debugInfo = debuginfo; 

                // Chooses the tip's leading text by failure kind; any other value leaves the
                // panel's own text in place.
                switch (exceType)
                {
                    case NetExceType.NetLinkExce:
                        _tipPanelScriptics.str_tipNetExceType = GameConfig.NetLinkExcpStr_pre;
                        break;
                    case NetExceType.NetServerExce:
                        _tipPanelScriptics.str_tipNetExceType = GameConfig.NetServerExcpStr_pre;
                        break;
                    case NetExceType.NetDataUnValid:
                        _tipPanelScriptics.str_tipNetExceType = GameConfig.ServerReturnUnValidDataTipStr;
                        break;
                    default:
                        break;
                }

                if (autoReRequest)
                {
                    _tipPanelScriptics.Action_OnClick_btn_sure = NetRequest_PreProcess;
                }
                
                // The infoTip text is shown only when the log level is ALL.
                if(ZALMERIOEngine.Log.Logger.LOG_LEVEL == ZALMERIOEngine.Log.LogLevel.ALL)
                    _tipPanelScriptics.str_tipInfo = "Info:" + infoTip;
            }

            // Each failure or timeout adds one, and a success resets it to 0, so the value is the
            // run of consecutive failures.
            tryFailedTimes += 1;
        }
        else
        {
            tryFailedTimes = 0;
        }
    }

    void Begin_NetRequest()
    {
        // The request call runs before the timer starts, so the timeout counts from after that
        // call returns.
        callback_netRequest();
        tc_Timeout_NetRequest = new Task_coroutine(Cortine_Timeout_NetRequest(), true);
    }

    void Timeout_NetRequest()
    {
        if (pb_netWaiting != null)
        {
            pb_netWaiting.GetComponent<NetWaitingUI>().DestroySelf();
            pb_netWaiting = null;
        }

        popedNetTipPanelAmount += 1;
        // The failure callback runs only on timeout and before the tip panel is built;
        // End_NetRequest never calls it.
        callback_StopNetRequest();
        GameObject _tipPanel = PanelUIManager.instance.ShowUIPanel("Prefabs/PanelUI/Pop_TipUI/NormalInfo/PopPanel_SureTip");
        TipBoard_sure _tipPanelScriptics = _tipPanel.GetComponent<TipBoard_sure>();
        // Places the timeout tip on the network-error depth layer.
        _tipPanelScriptics.selfDepthType = PanelUIManager.DepthType.NetExcTip;
        _tipPanelScriptics.str_tipInfo = GameConfig.NetRequestTimeoutTipStr;
        if (autoReRequest)
        {
            _tipPanel.GetComponent<TipBoard_sure>().Action_OnClick_btn_sure = NetRequest_PreProcess;
        }

        tryFailedTimes += 1;
    }

    /// <summary>
    /// 正在等待网络返回界面
    /// </summary>
    public static GameObject pb_netWaiting = null;
}
