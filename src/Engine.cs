/*
 * Boots the game as a persistent Unity object and watches the server connection for the rest of
 * the session. Start sets the log level, optionally the screen sleep mode and the tutorial flag,
 * subscribes to socket events, starts a repeating heartbeat check, and hands control to
 * InitializeModule. HeartCheckProcess, _OnSocketAbnormal and _OnSocketReConnectSuc share the
 * inSocketLinkTimeOutProcess flag. The first of them to see a failure shows one reconnect tip, and
 * later results are passed to the timeout manager through End_NetRequest. Pause and focus
 * callbacks log the player out in the background, and Escape opens a quit dialog that leads to a
 * delayed exit.
 */
#define ENABLE_LOG

using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using ZALMERIOEngine;
using ZALMERIOEngine.Log;
using Log = ZALMERIOEngine.Log;
using ZALMERIOEngine.Managers;

using PureMVC.Patterns;
using PureMVC.Interfaces;

public class Engine : ZALMERIOBaseEngine
{
    /// <summary>
    /// Number of empty heartbeat checks the miss counter may reach before a further empty check is
    /// treated as a lost connection.
    /// </summary>
    private const int heartDeadNum = 3;

    public Log.LogLevel LOGLevelSeting;
    public FirstModuleEnum firstModule;
    public enum FirstModuleEnum { LoginModule, MainSceneModule, DungeonsModule, WakanModule }
    public bool autoScreenSleep = true;             //自动启用屏幕睡眠


    private bool isInStart                              /* 应用是否启动完毕 */;
    private bool isInPause                              /* 是否被中断 */;
    private bool isInFocus                              /* 是否获得焦点 */;
    private bool gameIsRun                              /* 目标系统-游戏是否运行 */;
    private int notRecived_heartTimes                   /* 记录没有接收到心跳超时请求次数 */;
    private bool inSocketLinkTimeOutProcess              /* 是否处于网络超时处理状态 */;
    private NetRequestTimeOutManager NRTOManaIns_socketConnect  /* 网络连接超时处理器 */;

	void Start()
    {

        // Only the All level turns on the base engine's debug flag; every other level leaves
        // IS_DEBUG unchanged.
        if ( LOGLevelSeting == Log.LogLevel.All ) { IS_DEBUG = true; }

        /* 全局性的日志级别 */
        Log.Logger.LOG_LEVEL = LOGLevelSeting;

        //设置屏幕常亮
        if(autoScreenSleep == true){
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
        }

        NRTOManaIns_socketConnect = new NetRequestTimeOutManager(true);
        // Unity finds the method by name, so renaming HeartCheckProcess silently stops the checks;
        // the first call is immediate and then every 15 seconds.
        this.InvokeRepeating("HeartCheckProcess" , 0.0f , 15.0f); //心跳包检测调用周期


        EventManager.instance.AddEventListener(EventManager.instance, "socket_onConnect", _OnSocketReConnectSuc);
        EventManager.instance.AddEventListener(EventManager.instance, "socket_abnormalCrash", _OnSocketAbnormal);

        // The tutorial is skipped only when the Tutorialed key exists and holds exactly 1; a
        // missing key or any other value enables it.
        if ( PlayerPrefs.HasKey("Tutorialed") ){
            if( PlayerPrefs.GetInt("Tutorialed") == 1 ){
                GeneratorMeteorManager.Instance.willTutorial = false;
            }else{
                GeneratorMeteorManager.Instance.willTutorial = true;
            }
        }else{
            GeneratorMeteorManager.Instance.willTutorial = true;
        }

        // Keeps this object, its event subscriptions and the repeating heartbeat check alive
        // across the scene loads that module switches cause.
        DontDestroyOnLoad(gameObject);

        //调到初始化场景 - 在起Loading过度界面的同时，对相关全局变量初始化
        ModuleManager.instance.canGotoSameModule = true ;
        // The selected first module's name is passed as a string argument to InitializeModule.
        ModuleManager.instance.GotoModule ( typeof(InitializeModule) , firstModule.ToString() , null , true );
        // Set last, so pause and focus callbacks arriving before start-up finishes return early.
        isInStart = true;

    }

    void OnDestroy()
    {
        // 应用关闭时取消订阅 /
        EventManager.instance.RemoveEventListener(EventManager.instance, "socket_onConnect", _OnSocketReConnectSuc);
        // Removes exactly the two listener pairs added in Start, so no handler points at a
        // destroyed Engine.
        EventManager.instance.RemoveEventListener(EventManager.instance, "socket_abnormalCrash", _OnSocketAbnormal);
    }

    protected override void OnUpdate()
    {
        /* 监听系统按键 */
        GetKeyActionListen();
    }

    /* 当游戏从前台切换到后台 */
    void pauseGame() {

        gameIsRun = false;
        GameConfig.everEnterBackMode = true ;

        /* 当前没处于网络断开，因为断开状态处理中会提示用户重启App，不需要发送退出请求 */
        if ( NetRequestTimeOutManager.popedNetTipPanelAmount <= 0 && GameConfig.inkeepLogined )    SendCommand_logoutRecord();

    }

    /* 发送退出记录 */
    void SendCommand_logoutRecord(){
        // The logout record is sent only when the current module is the main scene; in other
        // modules nothing is sent.
        if( ModuleManager.instance.currentModule.GetType() == typeof(MainSceneModule) ){
            Facade.Instance.SendNotification ( MainSceneCommand.NAME , null , "Request_doLogoutRecord" );
        }
    }

    /* 当游戏从后台切换到前台 */
    void resumeGame() {
        gameIsRun = true;
    }

    /* 游戏应用切换到后台处理机制 */
    void OnApplicationPause ()
    {
        if ( !isInStart ) return ;

        // A pause call that follows a focus call only clears both flags; otherwise it marks the
        // app paused and runs pauseGame.
        if (isInFocus) {
            isInPause = false;
            isInFocus = false;
        }
        else {
            isInPause = true;
            pauseGame ();
        }

    }

    /* 游戏应用切换到前台处理机制 */
    void OnApplicationFocus ()
    {
        if ( !isInStart ) return ;

        // Mirrors OnApplicationPause: after a pause call this only clears both flags, and
        // otherwise it marks focus and runs resumeGame.
        if (isInPause) {
            isInPause = false;
            isInFocus = false;
        } else {
            isInFocus = true;
            resumeGame ();
        }
    }

    void OnApplicationQuit(){

        // The pool flag is raised before the socket is closed during shutdown.
        Pool.isQuitting = true ;

        SocketManager.instance.Close();

    }

	/* 按键监听 */
	void GetKeyActionListen()
	{

        // The second check keeps repeated Escape presses from stacking quit dialogs.
        if (Input.GetKeyDown(KeyCode.Escape) && !PanelUIManager.instance.ExsistAnySystemToQuitPanel()) {

            GameObject panelObj = PanelUIManager.instance.ShowUIPanel("Prefabs/PanelUI/Pop_TipUI/SystemRoot/PopPanel_QuitGame");

            // Confirming in the dialog leads to the logout request and the delayed quit.
            panelObj.GetComponent<TipBoard_quitGame>().Action_OnClick_btn_sure = ReadyDelayQuit;


        }

	}

    /* 准备退出 */
    public override void ReadyDelayQuit()
    {
        /* 主场景发出退出请求 */
        Facade.Instance.SendNotification ( MainSceneCommand.NAME , null , "Request_doLogoutRecord" );

        /* 应用退出时，延时退出游戏，充分服务器进行退出处理 */
        StartCoroutine(DelayQuit(GameConfig.readyToQuitDelay));
    }

    IEnumerator DelayQuit(float delayTime)
    {
        // WaitForSeconds uses scaled time, so the delay stretches if Time.timeScale is lowered.
        yield return new WaitForSeconds(delayTime);
        QuitGame();
    }




    /* 调用了API接口之后，需要去检查心跳请求时候收到数据 */

    void HeartCheckProcess()
    {

        //仅当登陆上游戏后再做心跳检测
        if(AccountLoginDataManager.instance.beganHeartBeat ){

            // A received heartbeat only clears the receive count; the miss counter keeps its
            // value.
            if ( AccountLoginDataManager.instance.recivedHeartInfoNum > 0 ) {
                AccountLoginDataManager.instance.recivedHeartInfoNum = 0 ;
            }else{

                // With heartDeadNum 3, empty checks raise the counter 0, 1, 2, 3; the next empty
                // check resets it to 0 and reports the loss.
                if ( notRecived_heartTimes < heartDeadNum ) {

                    ++notRecived_heartTimes ;

                } else {

                    notRecived_heartTimes = 0 ;
                    if ( Logger.LOG_LEVEL == Log.LogLevel.All ) { Logger.Log ( "------------------------>>>heart beat info Disappeared!" , null ); }

                    // If a socket crash event has already started the timeout handling, no second
                    // tip is shown.
                    if ( !inSocketLinkTimeOutProcess ) {
                        inSocketLinkTimeOutProcess = true;
                        SocketAbnormalTip();
                    }

                }

            }

        }
    }

    void SocketAbnormalTip()
    {

        GameObject panelObj  = PanelUIManager.instance.ShowUIPanel("Prefabs/PanelUI/Pop_TipUI/NormalInfo/PopPanel_SureTip");
        TipBoard_sure tipBoardSure = panelObj.GetComponent<TipBoard_sure>();
        // The network-exception depth places this tip at its own layer among the panels.
        tipBoardSure.selfDepthType = PanelUIManager.DepthType.NetExcTip;
        tipBoardSure.str_tipInfo = "网络发生异常断开，请再次尝试连接..";
        tipBoardSure.Action_OnClick_btn_sure = TimeOutProcess_CloseAndReConnectSocket;

    }

    /* 接收到socket不正常断开;*/
    void _OnSocketAbnormal ( params object[] args ) 
    {

        if ( !inSocketLinkTimeOutProcess ) {

            inSocketLinkTimeOutProcess = true;
            SocketAbnormalTip();

        } else {

            // While a reconnect is in progress, a further crash event ends that attempt as a
            // failure with a retry message.
            NRTOManaIns_socketConnect . End_NetRequest ( false , "网络连接尝试失败，请再次尝试连接!" , NetRequestTimeOutManager.NetExceType.NetLinkExce );

        }

    }
    void _OnSocketReConnectSuc ( params object[] args )
    {
        // Ordinary connects outside the timeout handling are ignored; only a reconnect after a
        // reported loss clears the flag and ends the request as a success.
        if (inSocketLinkTimeOutProcess) {
            inSocketLinkTimeOutProcess = false ;
            NRTOManaIns_socketConnect . End_NetRequest ( true , string.Empty , NetRequestTimeOutManager.NetExceType.NetLinkExce );
        }

    }

    /* 心跳机制导致超时后处理Socket相关处理 */
    void TimeOutProcess_CloseAndReConnectSocket()
    {

        if ( Logger.LOG_LEVEL == Log.LogLevel.All ) { Logger.Log ( "断开socket连接，并试图去重新连接socket!" , null ); }
        // The old socket is closed first, so the reconnect starts from a closed connection.
        SocketManager.instance . Close ( );

        // The manager receives the reconnect and close callbacks, and the outcome reaches it
        // through End_NetRequest in the two socket event handlers.
        NRTOManaIns_socketConnect . Start_NetRequest ( Start_RequestFormServer_SocketLink , Stop_RequestFormServer_SocketLink );

    }

    void Start_RequestFormServer_SocketLink()
    {

        SocketManager.instance . Reconnect ( );

    }

    void Stop_RequestFormServer_SocketLink()
    {

        SocketManager.instance . Close ( );

    }
}
