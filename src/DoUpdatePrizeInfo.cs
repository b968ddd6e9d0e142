/*
 * Posts updated prize delivery details and returns the reply through the request's callback. The
 * parameter is cast to ReqDoUpdatePrizeInfoData, the type
 * ProtocolConvertAssistant.ReqDoUpdatePrizeInfoData2AwardMsgUp turns into an AwardMsgUp. The reply
 * is decrypted, checked for JSON form and deserialized. A code other than RET_CODE_ERROR is
 * success and runs the callback; anything else is reported to the timeout manager as a server or
 * data error.
 */
using System.Collections;
using Game.Common.tools;
using WWWTool = Game.Common.tools.WWWTool;
using JsonFx.Json;
using ZALMERIOEngine.Log;
using Managers.ModuleData.JsonParserClass;
using UnityEngine;
using Logger = ZALMERIOEngine.Log.Logger;


public class DoUpdatePrizeInfo : NetRequest
{
    public DoUpdatePrizeInfo()
        : base()
    {
    }

    protected override IEnumerator Do_Request(object requestParamterData)
    {
       WWWTool.ReqDoUpdatePrizeInfoData data = requestParamterData as WWWTool.ReqDoUpdatePrizeInfoData;
        string url = MainSceneDataManager.instance.getFormalURL("/prizeExchange/app/doUpdatePrizeInfo");

        WWW www = new WWW(url, getForm(data,true));
        yield return www;
        // A transport error from WWW is reported as a link exception carrying WWW's own error
        // text.
        if (www.error != null)
        {
            resetRequestStatus();
            Logger.Log("POST_doUpdatePrizeInfo request failed : " + www.error);
            this.netRequestTimeOutManager.End_NetRequest(false, www.error, NetRequestTimeOutManager.NetExceType.NetLinkExce, string.Empty);
        }
        else
        {
            if (www.isDone)
            {
                resetRequestStatus();
                string responseText = DecryptData(www.text);
                Logger.Log("req_url="+url+"=>POST_doUpdatePrizeInfo request ok : " + responseText);
                if (!string.IsNullOrEmpty(responseText) && JsonHelp.instance.IsRegularJsonStr(responseText))
                {
                    DoUpdatePrizeInfo_json dataResponse = JsonReader.Deserialize<DoUpdatePrizeInfo_json>(responseText);

                    if (null != dataResponse && (!RET_CODE_ERROR.Equals(dataResponse.code)))//请求成功
                    {
                        // Success is reported before the callback runs, so the timeout manager has
                        // already been told the request ended when the callback starts.
                        this.netRequestTimeOutManager.End_NetRequest(true, string.Empty, NetRequestTimeOutManager.NetExceType.NetLinkExce, string.Empty);                         
                        if (null != data.callback)
                        {
                            data.callback(dataResponse);
                        }
                    }
                    else //服务器错误
                    {
                        this.netRequestTimeOutManager.End_NetRequest(false, null == dataResponse ? string.Empty : dataResponse.msg, NetRequestTimeOutManager.NetExceType.NetServerExce, string.Empty);
                    }
                }
                else //数据不合法
                {
                    // An empty or non-JSON reply reports the undecrypted text rather than
                    // responseText.
                    this.netRequestTimeOutManager.End_NetRequest(false, www.text, NetRequestTimeOutManager.NetExceType.NetDataUnValid, string.Empty);
                }
            }
        }
    }
}
