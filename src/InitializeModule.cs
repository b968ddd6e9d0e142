/*
 * Boots the game when the module starts. It initialises the event, socket and protocol managers,
 * with the protocol manager scanning the executing assembly, then the remaining data managers. It
 * then moves to the first module named by the module's data. Finally it records the network
 * connection type, operating system and client version in GameConfig.
 */
using ZALMERIOEngine.Log;
using ZALMERIOEngine.Managers;
using ZALMERIOEngine.Managers.Helper;
using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// 初始化模块
/// </summary>
public class InitializeModule : BaseModule
{
    #region 构造函数

    public InitializeModule() : base(null)
    {

    }

    #endregion

    #region 功能方法

    protected override void _Start()
    {
        if (Logger.LOG_LEVEL == LogLevel.All) Logger.Log("start------------->" + this.ToString());

        EventManager.instance.Init();
        SocketManager.instance.Init();
        ProtocolManager.instance.Init(Assembly.GetExecutingAssembly());
        InitAllManager();

        GamerToStart();
        
        //获取网络连接状态
        switch ( Application.internetReachability)
        {
            case NetworkReachability.ReachableViaLocalAreaNetwork:
                {
                    GameConfig.connectWay = 1;
                }
                break;
            case NetworkReachability.ReachableViaCarrierDataNetwork:
                {
                    GameConfig.connectWay = 3;
                }
                break;
        }
        
         //获取客户端操作系统类型
        GameConfig.osType = (Application.platform == RuntimePlatform.IPhonePlayer) ? GameConfig.PLATFORM_IOS : GameConfig.PLATFORM_ANDROID;
        
        //获取客户端版本号
        GameConfig.version = VersionUpdate.Instance.readStreamingFile("Version.conf");
    }

    protected override void _Dispose()
    {
    }

    private void InitAllManager()
    {
        AccountLoginDataManager.instance.Init();

    }

    /// <summary>
    /// 游戏开始进入初始化完成后的第一个模块
    /// </summary>
    private void GamerToStart()
    {
        // _data is read as a type name string, which Type.GetType resolves to the next module's
        // type. When _data is null, no module switch happens.
        if (_data != null)
            ModuleManager.instance.GotoModule(Type.GetType(_data as string));
    }



    #endregion

}
