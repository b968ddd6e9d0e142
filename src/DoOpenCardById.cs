/*
 * Asks the server to open a card by id and stores the returned card for later lookups. The
 * parameter is cast to ReqDoOpenCardByIdData and posted through getForm, and the decrypted JSON
 * reply decides the reported outcome. On success the card data is appended to recentyOpenCards,
 * where ProtocolConvertAssistant.CardData2CardInfo finds it by id. Only after that is the caller's
 * callback run with the whole response.
 */
using System.Collections;
using Game.Common.tools;
using WWWTool = Game.Common.tools.WWWTool;
using Managers.ModuleData.JsonParserClass;
using UnityEngine;
using JsonFx.Json;
using ZALMERIOEngine.Log;
using Logger = ZALMERIOEngine.Log.Logger;

public class DoOpenCardById : NetRequest
{
    public DoOpenCardById()
        : base()
    {

    }

    protected override IEnumerator Do_Request(object reqParamterData)
    {
        WWWTool.ReqDoOpenCardByIdData data = reqParamterData as WWWTool.ReqDoOpenCardByIdData;
        string url = MainSceneDataManager.instance.getFormalURL("/customerCard/app/doOpenCardById");        
        WWW www = new WWW(url, getForm(data,true));
        yield return www;
        if (www.error != null)
        {
            resetRequestStatus();
            Logger.Log("Get_doOpenCardById request failed : " + www.error);
            this.netRequestTimeOutManager.End_NetRequest(false, www.error, NetRequestTimeOutManager.NetExceType.NetLinkExce, string.Empty);
        }
        else
        {
            if (www.isDone)
            {
                resetRequestStatus();
                string responseText = DecryptData(www.text);
                Logger.Log("req_url=" + url + "=>Get_doOpenCardById request ok : " + responseText);
                if (!string.IsNullOrEmpty(responseText) && JsonHelp.instance.IsRegularJsonStr(responseText))
                {
                    DoOpenCardById_json dataResponse = JsonReader.Deserialize<DoOpenCardById_json>(responseText);

                    if (null != dataResponse && (!RET_CODE_ERROR.Equals(dataResponse.code)))//请求成功
                    {
                        this.netRequestTimeOutManager.End_NetRequest(true, string.Empty, NetRequestTimeOutManager.NetExceType.NetLinkExce, string.Empty);
                        // The card is added before the callback runs, so the callback can convert
                        // it right away. The list is appended to without checking for an existing
                        // entry: opening the same card twice stores it twice, and Find returns the
                        // first copy.
                        MainSceneDataManager.instance.recentyOpenCards.Add(dataResponse.data);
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
                    // An empty or non-JSON reply reports the undecrypted text as the error detail.
                    this.netRequestTimeOutManager.End_NetRequest(false, www.text, NetRequestTimeOutManager.NetExceType.NetDataUnValid, string.Empty);
                }
            }
        }
    }
}
