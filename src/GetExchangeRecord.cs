/*
 * Fetches the exchange records for the prize being looked up and stores them on the shared prize
 * data. The reply's data replaces curLookupPrizeData.exchangeRecordInfos, which
 * PrizeInfo2BeforePanelInfo turns into the index-aligned recordNames and recordTimes arrays. The
 * callback then runs with null, so the caller reads the stored records. Failures are reported to
 * the timeout manager as link, server or data errors and leave the records unchanged.
 */
using System.Collections;
using Game.Common.tools;
using WWWTool = Game.Common.tools.WWWTool;
using JsonFx.Json;
using ZALMERIOEngine.Log;
using Managers.ModuleData.JsonParserClass;
using UnityEngine;
using Logger = ZALMERIOEngine.Log.Logger;


    public class GetExchangeRecord : NetRequest
    {
        public GetExchangeRecord()
            : base()
        {

        }

        protected override IEnumerator Do_Request(object requestParamterData)
        {
        WWWTool.ReqDoEcRecordData data = requestParamterData as WWWTool.ReqDoEcRecordData;
            string url = MainSceneDataManager.instance.getFormalURL("/prizeExchange/app/getEcRecord");
            WWW www = new WWW(url, getForm(data,false));
            yield return www;
            if (www.error != null)
            {
                resetRequestStatus();
                Logger.Log("Post_doEcRecord request failed : " + www.error);
                this.netRequestTimeOutManager.End_NetRequest(false, www.error, NetRequestTimeOutManager.NetExceType.NetLinkExce, string.Empty);
            }
            else
            {
                if (www.isDone)
                {
                    resetRequestStatus();
                    string responseText = DecryptData(www.text);
                    Logger.Log("req_url=" + url + "=>Post_doEcRecord request ok : " + responseText);
                    if (!string.IsNullOrEmpty(responseText) && JsonHelp.instance.IsRegularJsonStr(responseText))
                    {
                        GetExchangeRecord_json dataResponse = JsonReader.Deserialize<GetExchangeRecord_json>(responseText);

                        if (null != dataResponse && (!RET_CODE_ERROR.Equals(dataResponse.code)))//请求成功
                        {
                            this.netRequestTimeOutManager.End_NetRequest(true, string.Empty, NetRequestTimeOutManager.NetExceType.NetLinkExce, string.Empty);
                            // The records are replaced outright. An empty array from the server
                            // gives the panel zero-length record arrays, and null data leaves
                            // those arrays unallocated.
                            MainSceneDataManager.instance.curLookupPrizeData.exchangeRecordInfos = dataResponse.data;
                            // A callback must be supplied; it receives null and reads the records
                            // from the shared data.
                            data.callback(null);
                        }
                        else  //服务器错误
                        {
                            // The server's msg is used when a reply object exists; otherwise the
                            // message is empty.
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
