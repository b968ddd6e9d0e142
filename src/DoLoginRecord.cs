/*
 * Sends the login record to the server as a coroutine and reports the result to the shared timeout
 * manager. The URL comes from getFormalURL and the body from getForm over the caller's parameters.
 * The reply is decrypted, checked for JSON form and deserialized. Success sets
 * GameConfig.inkeepLogined, which DoLoginoutRecord clears again on logout.
 */
using System.Collections;
using Managers.ModuleData.JsonParserClass;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using JsonFx.Json;
using ZALMERIOEngine.Log;
using Logger = ZALMERIOEngine.Log.Logger;


/// <summary>
/// 登录查询至服务器
/// </summary>
public class DoLoginRecord : NetRequest
{
    public DoLoginRecord()
        : base()
    {
    }

	protected override IEnumerator Do_Request(object reqParamterData)
    {
        string loginRecordURL = MainSceneDataManager.instance.getFormalURL("/accountlog/app/doLoginRecord");
        WWW www = new WWW(loginRecordURL, getForm(reqParamterData,false));
        yield return www;

        if (www.error != null)
        {
            resetRequestStatus();
            // Failures are logged only when the level equals INFO exactly, unlike the >= test used
            // in GetDeviceId.
            if (Logger.LOG_LEVEL == LogLevel.INFO)
            {
                Logger.Log("POST_doLoginRecord Fail->" + www.error);
            }
            this.netRequestTimeOutManager.End_NetRequest(false, www.error, NetRequestTimeOutManager.NetExceType.NetLinkExce, string.Empty);
        }
        else
        {
            if (www.isDone)
            {
                resetRequestStatus();
                string responseText = DecryptData(www.text);                
                Logger.Log("POST_doLoginRecord OK->" + responseText);
                if (!string.IsNullOrEmpty(responseText) && JsonHelp.instance.IsRegularJsonStr(responseText))
                {
                    DoLoginRecord_json dataResponse = JsonReader.Deserialize<DoLoginRecord_json>(responseText);

                    // Any code other than RET_CODE_ERROR counts as success. A null deserialization
                    // result is reported as a server error with an empty message.
                    if (null != dataResponse && (!RET_CODE_ERROR.Equals(dataResponse.code)))//请求成功
                    {
                        this.netRequestTimeOutManager.End_NetRequest(true, string.Empty, NetRequestTimeOutManager.NetExceType.NetLinkExce, string.Empty);
                        GameConfig.inkeepLogined = true;
                    }
                    else  //服务器错误
                    {
                        this.netRequestTimeOutManager.End_NetRequest(false, null == dataResponse ? string.Empty : dataResponse.msg, NetRequestTimeOutManager.NetExceType.NetServerExce, string.Empty);
                    }
                }
                else //数据不合法
                {
                    this.netRequestTimeOutManager.End_NetRequest(false, www.text, NetRequestTimeOutManager.NetExceType.NetDataUnValid, string.Empty);
                }
            } 

        }
    }

}
