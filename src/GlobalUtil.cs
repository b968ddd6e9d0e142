/*
 * Static helpers for click throttling, time parsing and countdown text, epoch-millisecond
 * formatting, byte-limited truncation, and a minimal HTML unescape. The string overloads of
 * GetTimeGap go through GetTimeSeconds, which calls GetTimeMilliseconds, and then use the numeric
 * GetTimeGap.
 */
using System;
using UnityEngine;
using ZALMERIOEngine;
using ZALMERIOEngine.Log;
using System.Security.Cryptography;
using System.Text;
public  class GlobalUtil {
	
	/// <summary>
	/// Shared by every caller of isNormalClick, so all throttled buttons use one timestamp.
	/// </summary>
	public static long preClickTime = 0;
	/// <summary>
	/// A click is refused when it comes less than normalGapTime ms after the last accepted one.
	/// Only accepted clicks move preClickTime. Example: with a gap of 1000, clicks at t, t+400 and
	/// t+1100 are accepted, refused and accepted.
	/// </summary>
	public static bool isNormalClick(long normalGapTime = 1000){
		long curTime = Convert.ToInt64(new TimeSpan(System.DateTime.Now.Ticks).TotalMilliseconds);
		if ((curTime - preClickTime) < normalGapTime) {
			return false;
		}
		preClickTime = curTime;
		return true;
	}
	public static long GetTimeMilliseconds(string time)
	{
		long timeNumber = 0;
		DateTime dt;
		// If parsing fails, dt stays at DateTime.MinValue and the method returns 0. On success the
		// result counts milliseconds from year 1, not from the Unix epoch.
		DateTime.TryParse(time, out dt);
		timeNumber = Convert.ToInt64(new TimeSpan(dt.Ticks).TotalMilliseconds);
		return timeNumber;
	}
	
	/// <summary>
	/// 获取时间差
	/// </summary>
	/// <returns>The time gap.</returns>
	/// <param name="nowTimeSec">Now time sec.</param>
	/// <param name="endTimeSec">End time sec.</param>
	public static string GetTimeGap(long nowTimeSec, long endTimeSec)
	{
		// A negative span, meaning the end is already past, is clamped so the text reads all
		// zeros.
		long timeSpan = endTimeSec - nowTimeSec;
		if (timeSpan < 0) {
			timeSpan = 0;
		}
		// Example: 90061 seconds gives day 1, hour (1501-1440)/60 = 1, min 1501%60 = 1 and second
		// 1, which prints "1天1时1分1秒".
		int day = (int)(timeSpan / (24 * 60 * 60));
		int hour = (int)((timeSpan / 60 - day * 24 * 60) / 60);
		int min = (int)(timeSpan / 60 % 60);
		int second = (int)(timeSpan % 60);
		return day + "天" + hour + "时" + min + "分" + second + "秒";
	}
	/// <summary>
	/// 时间戳转日期格式显示
	/// </summary>
	/// <returns>The time transformation.</returns>
	/// <param name="TimeMillisecond_str">Time millisecond string.</param>
	public static string GetTimeTransformation(string TimeMillisecond_str)
	{
		// long.Parse throws on text that is not a number. Negative values are clamped to the
		// epoch.
		long timeMillisecond_long = long.Parse(TimeMillisecond_str);
		if (timeMillisecond_long < 0) {
			timeMillisecond_long = 0;
		}
		long timeSec = timeMillisecond_long / 1000; //转换为秒
		// The parsed base is the Unix epoch with no time-zone kind. ToLocalTime then treats it as
		// local time, and the shift it applies depends on the device.
		DateTime time = DateTime.Parse(DateTime.Now.ToString("1970-01-01 00:00:00")).AddSeconds(timeSec);
		time = time.ToLocalTime(); //转换本地时间
		return time.Year + "-" + (FillFoTwo(time.Month.ToString())) + "-" + (FillFoTwo(time.Day.ToString())) + " " + (FillFoTwo(time.Hour.ToString())) + ":" + (FillFoTwo(time.Minute.ToString())) + ":" + (FillFoTwo(time.Second.ToString()));
	}
	/// <summary>
	/// 补满两位 （图片名经常是 如 flower_1）
	/// </summary>
	/// <returns>The fo two.</returns>
	/// <param name="str">String.</param>
	public static string FillFoTwo(string str)
	{
		// Pads only a single character. An empty string is returned unchanged.
		if (str.Length == 1)
		{
			return "0" + str;
		}
		return str;
	}
	
	/// <summary>
	/// 获取时间差
	/// </summary>
	/// <returns>The time gap.</returns>
	/// <param name="nowTimeSec">Now time sec.</param>
	/// <param name="endTime">End time.</param>
	public static string GetTimeGap(long nowTimeSec, string endTime)
	{
		long endTimeSec = GetTimeSeconds(endTime);
		return GetTimeGap(nowTimeSec, endTimeSec);
	}
	/// <summary>
	/// 获取时间差
	/// </summary>
	/// <returns>The time gap.</returns>
	/// <param name="nowTime">Now time.</param>
	/// <param name="endTime">End time.</param>
	public static string GetTimeGap(string nowTime, string endTime)
	{
		long nowTimeSec = GetTimeSeconds(nowTime);
		long endTimeSec = GetTimeSeconds(endTime);
		return GetTimeGap(nowTimeSec, endTimeSec);
	}
	public static long GetTimeSeconds(string time)
	{
		long timeMilliseconds = GetTimeMilliseconds(time);
		return timeMilliseconds / 1000;
	}

	/// <summary>
	/// The early return compares character count. The loop compares GB2312 byte count, where a CJK
	/// character takes 2 bytes. Example: "你好世界" with Length 3 tries 6 and 4 bytes, then keeps "你"
	/// (2 bytes) and appends the tail. If even one character is too long, only the tail is
	/// returned.
	/// </summary>
	public static string subString(string RawString,int Length,string defaultTailEnd=""){

		if (RawString.Length <= Length) {
			return RawString;
		}
		
		for(int i=RawString.Length-1;i>0;i--){
			if(Encoding.GetEncoding("GB2312").GetByteCount(RawString.Substring(0,i))<=Length){
				return (RawString.Substring(0,i) + defaultTailEnd);
			}
		}
		return defaultTailEnd;
	}

	public static string DecodeHtml(string source) {
		if (string.IsNullOrEmpty(source)) {
			return string.Empty;
		}
		// Only &gt; and &lt; are replaced; other entities stay as they are.
		source = source.Replace("&gt;", ">").Replace("&lt;", "<");
		return source;
	}
}
