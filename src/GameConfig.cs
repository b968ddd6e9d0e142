/*
 * Holds game-wide settings as static members: server selection, network timing, session values for
 * the logged-in player, message strings and platform paths. The static constructor sets IP once
 * from netType, so changing netType later leaves IP as it was. The two path properties resolve the
 * streaming assets folder per platform, one as a plain path and one as a URL for WWW loading. The
 * key methods seed CryptionUtils with the stored public key when it has none and hand out a
 * freshly generated AES key.
 */
using UnityEngine;
using StarSecurity;

public class GameConfig {
	public enum NetType {
		TEST_NET,
		TEST_SAFE_NET,
		ONLINE_NET
	}
	//测试坏境
	public static bool ENABLE_AUTO_ATK = false;//调试开启自动战斗

	/// <summary>
	/// Const members are compiled into the code that reads them, while the static fields around
	/// them can be reassigned at runtime.
	/// </summary>
	public const bool IS_DEBUG = true;

	public const string url_pre = "/starbaby-superer";

	public static NetType netType = NetType.ONLINE_NET;
	public const string TEST_IP = "192.168.4.219";
	public const string TEST_SAFE_IP = "192.168.4.153";
	public const string ONLINE_IP = "www.game-server.example";
	public const string SIT_IP = "sit.pay-service.example";
	public static string IP; 
	public static string socketTest_ip = "192.168.0.35";
	public static int socketTest_port = 10000;
	public const int PORT = 8080;
	
	public const string HOST = "http://192.168.1.133/uproject/";
	public const string CFG = "Config/config.xml";
	public const float timeout_time = 10;
	public const float heartInfo_interval_server = 5f; //服务器通讯成功时间间隔

	public const string GAME_LOG_TAG = "StarBaby";
	public const int FRAME_RATE = 40;
	public static int playerStartDepth = 100;
	public static string playerViewCfg = "Atlas/Avatar/";
	public static float JOY_SPEED = 6;	
	public static string loginPlayerName;//登入玩家昵称
	public static int loginPlayerID;
	public static int loginAccountID;
	public static string accountName;
	
	public static long INVISIBLE_BUFF_ID = 1005;
	public static long FREEZEN_BUFF_ID = 1006;
	public static long SUMMON_BUFF_ID = 1007;
	/// <summary>
	/// Copied from timeout_time, so it starts at 10.
	/// </summary>
	public static float MAX_VIEW_PORT = timeout_time; //10s
	
	public static int PLATFORM_ANDROID = 0;
	public static int PLATFORM_IOS = 1;
	public static int connectWay = 99;
	
	//支持ios 和 android 
	public static int osType = PLATFORM_IOS;
	public const string Version_Config_FileName = "Version.conf";
	public static string version;
	
	
	public static string NetLinkExcpStr_pre = "网络连接异常,请稍后再试!";
	public static string NetServerExcpStr_pre = "服务器服务异常,请稍后再试!";

	public static string NetRequestTimeoutTipStr="网络请求处理超时,请重新尝试!";
	public static string ServerReturnUnValidDataTipStr = "服务器返回数据异常,请重新尝试";
	public static string tryNetRequestFailToMaxTimesStr="网络请求连续失败累计达到所允许的最大次数,程序即将退出!";

	public static string NetRequestTimeoutTips="您的网络不给力,\n请检查下网络吧!";
	
	public static float readyToQuitDelay=0.5f; //退出程序前的间隔，单位为秒
	
	public static int AppID=0;
	

	
	public static string serverVesion;	
	
	public static string bundleUrl; 
	
	//标示是否曾经登入过
	public static bool everInitLogined=false;
	public static bool everEnterBackMode=false;

	//标示在游戏过程中，是否一直在登录状态	
	public static bool inkeepLogined=false;
	
	//标注着当前连续请求失败的次数
	public static int netRequestContinueFailTimes=4;

	/// <summary>
	/// Field initializers run before this body, so netType is already ONLINE_NET here and IP
	/// becomes ONLINE_IP.
	/// </summary>
	static GameConfig()
	{
		if (netType == NetType.ONLINE_NET) {
			IP = ONLINE_IP;
		} else if (netType == NetType.TEST_NET) {
			IP = TEST_IP;
		} else if (netType == NetType.TEST_SAFE_NET) {
			IP = TEST_SAFE_IP;
		}
	}

	public static string DATA_PATH_Stream
	{
		get{
			if (Application.platform == RuntimePlatform.OSXEditor) {
				return Application.streamingAssetsPath + "/";
			}else if (Application.platform == RuntimePlatform.OSXPlayer) {
				return Application.streamingAssetsPath + "/";
			}else if (Application.platform == RuntimePlatform.IPhonePlayer) {  
				//ios setting
				return Application.dataPath + "/Raw/";
			}else if (Application.platform == RuntimePlatform.Android) {
				//android setting
				return Application.streamingAssetsPath + "/";
			}
			else if (Application.platform == RuntimePlatform.WindowsEditor||
			         Application.platform == RuntimePlatform.WindowsPlayer) {
				//pc setting
				return Application.dataPath + "/StreamingAssets/";
			}
			else
			{
				return string.Empty;
			}
		}
	}
	public static string DATA_WWW_PATH_Stream{
		get{
			if (Application.platform == RuntimePlatform.OSXEditor) {
				return "file://" + Application.streamingAssetsPath + "/";
			}else if (Application.platform == RuntimePlatform.OSXPlayer) {
				return "file://" + Application.streamingAssetsPath + "/";
			}else if (Application.platform == RuntimePlatform.IPhonePlayer) {  
				//ios setting
				return "file://" + Application.dataPath + "/Raw/";
			}else if (Application.platform == RuntimePlatform.Android) {
				//android setting
				return "jar:file://" + Application.dataPath + "!/assets/";
			}
			else if (Application.platform == RuntimePlatform.WindowsEditor||
			         Application.platform == RuntimePlatform.WindowsPlayer) {
				//pc setting
				return "file://" + Application.dataPath + "/StreamingAssets/";
			}
			else
			{
				return string.Empty;
			}
		}
	}

	private static string publicKey = @"MIGfMA0GCSqGSIb3DQEBAQUAA4GNADCBiQKBgQC4MnlhvSiqDZfu4LMZnsq0ioeTDaw37ieLxalWtSQyn/DHXDlbpVhHVL7YoNLrtVAikmnAYfLeDrTi66MsRdJ5q1YcCHf5aV+ZT1wacvnm01SsPZLYimtbQQw+Vd+5tpbbHZ2MUFPf06ikdhgprenkRq7rTqwal8aRRmbuOIHyCwIDAQAB";
	public static string PublicKey {
		get {
			return publicKey;
		}
	}

	private static string aesKey = "AES_KEY_PLACEHOLDER";
	/// <summary>
	/// Every read makes a new key through CryptionUtils and stores it in aesKey before returning
	/// it.
	/// </summary>
	private static string RandomAesKey {
		get {
			return aesKey = StarSecurity.CryptionUtils.MakeAesKey ();
		}
	}
	/// <summary>
	/// Sets the CryptionUtils public key only when it is null or empty, then returns a newly made
	/// AES key.
	/// </summary>
	public static string SpawnEncodeAesKey() {
		if (string.IsNullOrEmpty(CryptionUtils.PublicKey)) {
			CryptionUtils.InitPublicKey (publicKey);
		}
		return RandomAesKey;
	}

	/// <summary>
	/// The parameter shadows the static aesKey field, so the value passed in, not the stored one,
	/// goes to EncryptAesKey.
	/// </summary>
	public static string EncodeAes(string aesKey) {
		return CryptionUtils.EncryptAesKey (aesKey);
	}
}
