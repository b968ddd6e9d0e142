using ZALMERIOEngine.Utils;
using ZALMERIOEngine.Log;
using ZALMERIOEngine.Net;
using ZALMERIOEngine.Net.Protocol;

namespace NetProtocol 
{
	/// <summary>
	/// 角色概要信息
	/// </summary>
	public class RoleSnapshot
	{
	    /// <summary>
	    /// 角色ID
	    /// </summary>
	    public long user_id;
	    /// <summary>
	    /// 角色状态
	    /// </summary>
	    public byte state;
	    /// <summary>
	    /// 所属修院
	    /// </summary>
	    public byte xueyuan;
	    /// <summary>
	    /// 职业
	    /// </summary>
	    public  short career;
	    /// <summary>
	    /// 性别
	    /// </summary>
	    public  byte sex;
	    /// <summary>
	    /// 角色等级
	    /// </summary>
	    public byte level;
	    /// <summary>
	    /// 模型
	    /// </summary>
	    public short sn;
	    /// <summary>
	    /// 角色名称
	    /// </summary>
	    public string user_name;
	}

	/// <summary>
	/// 帐号创建神使请求
	/// </summary>
	public class AccountCreateRoleReq
	{
	    /// <summary>
	    /// 性别
	    /// </summary>
	    public  byte sex;
	    /// <summary>
	    /// 职业
	    /// </summary>
	    public  short career;
	    /// <summary>
	    /// 神使名
	    /// </summary>
	    public string user_name;
	}

	/// <summary>
	/// 帐号进入游戏请求
	/// </summary>
	public class AccountEnterReq
	{
	    /// <summary>
	    /// 玩家id
	    /// </summary>
	    public long user_id;
	}

	/// <summary>
	/// 登陆游戏请求
	/// </summary>
	public class AccountLoginReq
	{
	    /// <summary>
	    /// 登陆类型
	    /// </summary>
	    public byte login_type;
	    /// <summary>
	    /// 帐号名
	    /// </summary>
	    public  string account_name;
	}

	/// <summary>
	/// 心跳包请求
	/// </summary>
	public class HeartBeatReq
	{
	}

	/// <summary>
	/// 帐号进入游戏反馈
	/// </summary>
	public class AccountEnterResp
	{
	    /// <summary>
	    /// 反馈码 1成功，0失败
	    /// </summary>
	    public short code;
	}
	/// <summary>
	/// 登陆游戏反馈
	/// </summary>
	public class AccountLoginResp
	{
	    /// <summary>
	    /// 登陆结果
	    /// </summary>
	    public short result;
	    /// <summary>
	    /// 角色列表
	    /// </summary>
	    public  RoleSnapshot[] role_list;
	}
	/// <summary>
	/// 心跳包反馈
	/// </summary>
	public class HeartBeatResp
	{
	    /// <summary>
	    /// server_timestamp
	    /// </summary>
	    public int timestamp;
	}

	/// <summary>
	/// Each Cmd attribute binds a code to the class its body is parsed into. The bool is true only
	/// on the entry whose class derives CommandTimeover.
	/// </summary>
	[Cmd(CommandCode.HEART_BEAT_RESP, typeof(HeartBeatResp), false, "心跳包")]
	internal class HeartBeatRespCommand : Command{}


	/// <summary>
	/// Both test entries use TestReq as the body and are told apart only by code 9998 or 9999.
	/// </summary>
	[Cmd(CommandCode.test_myInfo_getServerTime, typeof(TestReq), false, "测试监听-getServerTime")]
	class TestReqCommand_getServerTime : Command{}


	[Cmd(CommandCode.test_myInfo_helloFromU3D, typeof(TestReq), true, "测试请求-helloFromU3D")]
	class TestReqCommand_helloFromU3D : CommandTimeover{}
	
    /// <summary>
    /// Codes are plain ints, and several request and response pairs share one value: 10000, 13001,
    /// 13050, 32004 and 32005. A code alone therefore does not tell which direction a message
    /// travels.
    /// </summary>
    public class CommandCode
    {
        public const int ACCOUNT_LOGIN_REQ = 10000;
        public const int ACCOUNT_LOGIN_RESP = 10000;
        public const int PLAYER_GET_PLAYER_INFO_REQ = 13001; // 请求玩家的信息
        public const int PLAYER_RESPONSE_PLAYER_INFO_RESP = 13001;
        /// <summary>
        /// WakanProxy sends this code with a null body. The reply carries a single result byte from
        /// 0 to 4.
        /// </summary>
        public const int PLAYER_UP_WAKAN_REQ = 13050; // 请求升级Wakan
        public const int PLAYER_UP_WAKAN_RESP = 13050;
        public const int DUNGEON_ENTER_REQ = 32001;
        public const int DUNGEON_LEAVE_REQ = 32002;
        public const int DUNGEON_INFO_REQ = 32004;
        public const int DUNGEON_MAIN_LINE_AWARD_REQ = 32005;
        public const int DUNGEON_INFO_RESP = 32004;
        public const int DUNGEON_MAIN_LINE_AWARD_RESP = 32005; // 请求领取关卡奖励
        public const int DUNGEON_MAIN_LINE_INFO_RESP = 32007;
        public const int DUNGEON_ACCMPLISHED_RESP = 32008;
        public const int DUNGEON_PROGRESS_RESP = 32009;
        /// <summary>
        /// The heartbeat reply code. Its body, HeartBeatResp, holds the server time as an int.
        /// </summary>
        public const int HEART_BEAT_RESP = 10006;
		
		public const int test_myInfo_getServerTime = 9998;
        public const int test_myInfo_helloFromU3D = 9999;
		
    }

	/// <summary>
	/// 请求升级领域请求
	/// </summary>
	public class PlayerUpWakanReq
	{
	}

	/// <summary>
	/// 请求升级领域反馈
	/// </summary>
	public class PlayerUpWakanResp
	{
	    /// <summary> 
	    /// 0 升级成功
	    /// 1 升级失败
	    /// 2 等级达到上限
	    /// 3 金币不足
	    /// 4 奇香不足
	    /// </summary>
	    public byte result;
	}

}
