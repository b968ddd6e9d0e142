/*
 * Holds the current Android activity, which the private constructor fetches once into the static
 * nativeObj, and forwards dialing, email and browser requests to it as static Java calls that
 * return bool. Each public method checks its input with SatifyHelp first and returns false on a
 * failed check or a null nativeObj, so callers only learn success or failure.
 */
using System;
using UnityEngine;
using ZALMERIOEngine.Utils;
using ZALMERIOEngine.Net;
using ZALMERIOEngine.Log;
using System.Runtime.InteropServices;

/// <summary>
/// Native manager.ios native manager
/// </summary>
public class NativeManager
{
    private NativeManager()  // 获取当前Activity
    {
       AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
       nativeObj = jc.GetStatic<AndroidJavaObject>("currentActivity");
       ((AndroidJavaObject)nativeObj).CallStatic("setLogEnable", ZALMERIOEngine.Log.Logger.LOG_LEVEL==LogLevel.DEBUG);
    }
      /// <summary>
      /// Created eagerly when the class initializes, which runs the Android activity lookup in the
      /// constructor.
      /// </summary>
      private static NativeManager instance = new NativeManager();
      public static NativeManager getInstance
      {
          get
          {
              if (instance == null)
              {
                  instance = new NativeManager();
              }
              return instance;
          }
      }

    /// <summary>
    /// android activity 对象
    /// </summary>
    public static System.Object nativeObj;
    //打开拨号
    [DllImport("__Internal")]
    private static extern bool openPhone(string phoneNo); //打开拨号
    [DllImport("__Internal")]
    private static extern bool openURL(string url);       //打开web
    [DllImport("__Internal")]
    private static extern bool openEmail(string title, string defaultContent, string toEmail
            , string copyToEmail);                        //打开邮箱


    public bool OpenPhone(string telNo)
    {
        // 电话合法性判断
        if (!SatifyHelp.getInstance().IsNum(telNo))
        {
            return false;
        }

        // Passes 1000L to GlobalUtil.isNormalClick; a false result stops the dial before any Java
        // call.
        bool isNormal = GlobalUtil.isNormalClick(1000L);
        if (isNormal == false)
            return false;

        if (nativeObj == null) return false;

        // 参数一 方法名，参数二以后 方法参数, c#中bool编和java中boolean编译不兼容
        return ((AndroidJavaObject)nativeObj).CallStatic<bool>("openPhone", telNo);
    }

    public bool OpenEmail(string title, string defaultContent, string toEmail, string[] copyToEmail)
    {
        // Only toEmail is validated; the title, the content and the copy list are passed on as
        // given.
        if (!SatifyHelp.getInstance().IsEmail(toEmail))
        {
            return false;
        }

        if (nativeObj == null) return false;
        return ((AndroidJavaObject)nativeObj).CallStatic<bool>("openEmail", title, defaultContent, toEmail, copyToEmail);
    }

    public string ConvertCorrectUrl(string url)
    {
        if (string.IsNullOrEmpty(url))
        {
            return null;
        }

        if (!url.StartsWith("http://", false, null)
            && !url.StartsWith("https://"))
        {
            url = "http://" + url;
        }
        return url;
    }

    public bool OpenURL(string url)
    {
        // Null or empty input comes back from ConvertCorrectUrl as null and is handed to IsUrl in
        // that form.
        url = ConvertCorrectUrl(url);
        if (!SatifyHelp.getInstance().IsUrl(url))
        {
            return false;
        }

        if (nativeObj == null) return false;
        return ((AndroidJavaObject)nativeObj).CallStatic<bool>("openURL", url);
    }
}
