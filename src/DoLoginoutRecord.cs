/*
 * Sends the logout record and, on success, resets the session state that the login side set up.
 * The request flow matches DoLoginRecord: post, decrypt, check for JSON, then report success,
 * server error or invalid data to the timeout manager. After a successful logout it clears the
 * click counters and the logged-in flag. It then resends a login record if the background flag is
 * set.
 */
using System.Collections;
using Managers.ModuleData.JsonParserClass;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using JsonFx.Json;
using ZALMERIOEngine.Log;
using Logger = ZALMERIOEngine.Log.Logger;

public class DoLoginoutRecord : NetRequest
{
    public DoLoginoutRecord()
        : base()
    {
    }

    protected override IEnumerator Do_Request(object reqParamterData)
    {
        string url = MainSceneDataManager.instance.getFormalURL("/accountlog/app/doLogoutRecord");
        WWW www = new WWW(url, getForm(reqParamterData,false));
        yield return www;
        if (www.error != null)
        {
            // The request status is reset before End_NetRequest on each reporting path, so it is
            // already cleared when the outcome is reported.
            resetRequestStatus();
            Logger.Log("POST_doLogoutRecord Fail->" + www.error);
            this.netRequestTimeOutManager.End_NetRequest(false, www.error, NetRequestTimeOutManager.NetExceType.NetLinkExce, string.Empty);
        }
        else
        {
            if (www.isDone)
            {             
                resetRequestStatus();
                string responseText = DecryptData(www.text);
                Logger.Log("POST_doLogoutRecord OK->" + responseText);
                if (!string.IsNullOrEmpty(responseText) && JsonHelp.instance.IsRegularJsonStr(responseText))
                {
                    DoLogoutRecord_json dataResponse = JsonReader.Deserialize<DoLogoutRecord_json>(responseText);

                    if (null != dataResponse && (!RET_CODE_ERROR.Equals(dataResponse.code)))//请求成功
                    {
                        this.netRequestTimeOutManager.End_NetRequest(true, string.Empty, NetRequestTimeOutManager.NetExceType.NetLinkExce, string.Empty);
                        //触摸事件内容清零
                        MainSceneDataManager.instance.clickScreenTimes = 0;
                        // Together with the line above, this restarts both touch counters at 0 for
                        // the next session.
                        MainSceneDataManager.instance.clickExplodeStarTimes = 0;

                        GameConfig.inkeepLogined = false;
                        //补发进入后台的登录查询
                        if(GameConfig.everEnterBackMode)
                        {
                            // The background flag is cleared before the notification is sent, so
                            // each time the flag is set only one login record is resent.
                            GameConfig.everEnterBackMode = false;
                            Facade.Instance.SendNotification(MainSceneCommand.NAME, null, "Request_doLoginRecord");
                        }
                    }
                    else //服务器错误
                    {
                        // dataResponse.msg is read only when deserialization produced an object;
                        // otherwise the message is empty.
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
