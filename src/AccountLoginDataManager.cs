/// <summary>
/// AccountLoginDataManager 账号登陆 数据管理
/// </summary>
public class AccountLoginDataManager
{
    /// <summary>
    /// The single shared instance is created once with the class and handed out by the instance
    /// property.
    /// </summary>
    private static AccountLoginDataManager _instance = new AccountLoginDataManager();
    public static AccountLoginDataManager instance
    {
        get
        {
            return _instance;
        }
    }
    public int playerLV = 30;

    /// <summary>
    /// Counts heartbeat replies handled by GetHeartBeatResp; nothing in this class resets it.
    /// </summary>
    public int recivedHeartInfoNum = 0;
    public bool beganHeartBeat = false;

    /// <summary>
    /// Init has to be called for heartbeat replies to reach GetHeartBeatResp at all.
    /// </summary>
    public void Init()
    {
        //网络监听
        ZALMERIOEngine.Managers.ProtocolManager.instance.AddProtocolListent(NetProtocol.CommandCode.HEART_BEAT_RESP, GetHeartBeatResp);
    }
    


    #region 协议监听函数

    /// <summary>  Receive Heart Beat
    /// 
    /// </summary>
    /// <param name="args"></param>
    private void GetHeartBeatResp(params object[] args)
    {
        // The handler reads the decoded reply from the second argument.
        NetProtocol.HeartBeatResp heartBeat = args[1] as NetProtocol.HeartBeatResp;
        ZALMERIOEngine.Log.Logger.Log("revice heart-------------------->"+heartBeat.timestamp);
        recivedHeartInfoNum += 1;
    }

    #endregion
}
