/*
 * Wraps PlayerPrefs integer reads and writes behind a single shared instance. The static
 * constructor creates that instance, so the null check in getInstance is only a second guard. An
 * empty or null key is refused, with a log line only at DEBUG level.
 */
using UnityEngine;
using ZALMERIOEngine.Log;

public class DataStorageHelp {
	/// <summary>
	/// 体力点击次数的dataStorage的key
	/// </summary>
	public static string TOUCH_CHANCE_NUM_KEY = "touchChanceNum";
	// 用已经缓存数据来保存用户对数据的存储 避过 NET的请求

	private static DataStorageHelp _instance;
	public DataStorageHelp(){
	}
	static DataStorageHelp(){
		_instance = new DataStorageHelp();
	}
	public static DataStorageHelp getInstance
	{
		get
		{
			if( _instance == null )
			{
				_instance = new DataStorageHelp();
			}
			return _instance;
		}
	}

	/// <summary>
	/// An empty key returns 0. PlayerPrefs.GetInt also returns 0 for a key that was never saved, so
	/// callers cannot tell the two cases apart.
	/// </summary>
	public int getIntValue(string key) {
		if( string.IsNullOrEmpty(key)){
			if (Logger.LOG_LEVEL == LogLevel.DEBUG) {
				Logger.Log("getValue please pass parameter key!");
			}
			return 0;
		}
		return PlayerPrefs.GetInt (key);
	}
	
	/// <summary>
	/// Returns false only for an empty or null key. Otherwise the value is stored and true is
	/// returned.
	/// </summary>
	public bool setIntValue(string key,int value){
		if( string.IsNullOrEmpty(key)){
			if (Logger.LOG_LEVEL == LogLevel.DEBUG) {
				Logger.Log("setValue please pass parameter key!");
			}
			return false;
		}
		PlayerPrefs.SetInt (key, value);
		return true;
	}
}
