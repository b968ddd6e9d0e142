/*
 * Fetches the exchange options for the prize being looked up and stores them on the shared prize
 * data. The reply's data replaces curLookupPrizeData.ecWayInfo.
 * ProtocolConvertAssistant.PrizeInfo2BeforePanelInfo copies it into the physical store, express
 * and virtual exchange fields. The callback, when set, runs afterwards with null, so the caller
 * reads the stored options. Each failure kind is reported to the timeout manager and leaves
 * ecWayInfo unchanged.
 */
using System.Collections;
using Game.Common.tools;
using WWWTool = Game.Common.tools.WWWTool;
using JsonFx.Json;
using ZALMERIOEngine.Log;
using Managers.ModuleData.JsonParserClass;
using UnityEngine;
using Logger = ZALMERIOEngine.Log.Logger;


    public class GetEcWay : NetRequest
    {
        public GetEcWay()
            : base()
        {
        }

        protected override IEnumerator Do_Request(object requestParamterData)
        {
        WWWTool.ReqGetEcWayData data = requestParamterData as WWWTool.ReqGetEcWayData;
            string url = MainSceneDataManager.instance.getFormalURL("/prizeExchange/app/getEcWay");
            WWW www = new WWW(url, getForm(data,false));
            yield return www;
            if (www.error != null)
            {
                resetRequestStatus();
                Logger.Log("GET_getEcWay request failed : " + www.error);
                this.netRequestTimeOutManager.End_NetRequest(false, www.error, NetRequestTimeOutManager.NetExceType.NetLinkExce, string.Empty);
            }
            else
            {
                if (www.isDone)
                {
                    resetRequestStatus();
                    string responseText = DecryptData(www.text);
                    Logger.Log("req_url=" + url + "=>GET_getEcWay request ok : " + responseText);
                    if (!string.IsNullOrEmpty(responseText) && JsonHelp.instance.IsRegularJsonStr(responseText))
                    {
                        GetEcWay_json dataResponse = JsonReader.Deserialize<GetEcWay_json>(responseText);

                        if (null != dataResponse && (!RET_CODE_ERROR.Equals(dataResponse.code)))//请求成功
                        {
                            this.netRequestTimeOutManager.End_NetRequest(true, string.Empty, NetRequestTimeOutManager.NetExceType.NetLinkExce, string.Empty);

                            // curLookupPrizeData must be set before this request finishes. The
                            // assignment replaces any earlier options, with null too if the reply
                            // has no data.
                            MainSceneDataManager.instance.curLookupPrizeData.ecWayInfo = dataResponse.data;

                            // Unlike GetAccInfoById and GetExchangeRecord, the callback is
                            // optional here.
                            if (null != data.callback)
                            {
                                data.callback(null);
                            }
                        }
                        else  //服务器错误
                        {
                            this.netRequestTimeOutManager.End_NetRequest(false, null == dataResponse ? string.Empty : dataResponse.msg, NetRequestTimeOutManager.NetExceType.NetServerExce, string.Empty);
                        }
                    }
                    else //数据不合法
                    {
                        // An empty or non-JSON reply reports the undecrypted text as its detail.
                        this.netRequestTimeOutManager.End_NetRequest(false, www.text, NetRequestTimeOutManager.NetExceType.NetDataUnValid, string.Empty);
                    }
                }
            }
        }
    }
