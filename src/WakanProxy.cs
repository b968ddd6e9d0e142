/*
 * A proxy that keeps no data of its own: Requst_Wakan_Upgrade logs a line and sends
 * PLAYER_UP_WAKAN_REQ (13050) with a null body through ProtocolManager. PlayerUpWakanReq has no
 * fields, and the reply code PLAYER_UP_WAKAN_RESP has the same value.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

using ZALMERIOEngine.Log;
using ZALMERIOEngine.Net;
using ZALMERIOEngine.Data.Dungeon;

using Managers.ModuleData;
using NetProtocol;
using Globals;
using ZALMERIOEngine.Managers;

/// <summary>
/// Wakan数据
/// </summary>
public class WakanProxy : Proxy
{
    public static string NAME = "WakanProxy";

    public WakanProxy() : base(NAME)
    {
    }

    /// <summary>
    /// 请求升级wakan
    /// </summary>
    internal void Requst_Wakan_Upgrade()
    {
        Logger.Log("-------------Requst upgrade wakan lv!--------------", null);
        ProtocolManager.instance.SendMessage(CommandCode.PLAYER_UP_WAKAN_REQ, null);
    }
}
