/*
 * Fetches supplier details for the prize being looked up and stores them on the shared prize data.
 * The reply's data replaces curLookupPrizeData.accInfo, which both prize-panel converters in
 * ProtocolConvertAssistant read; the advertisement converter returns null while it is missing. The
 * callback then runs with null, so callers read the stored result rather than a passed value.
 * Transport, server and data failures go to the timeout manager and leave accInfo unchanged.
 */
using System.Collections;
using Game.Common.tools;
using WWWTool = Game.Common.tools.WWWTool;
using JsonFx.Json;
using ZALMERIOEngine.Log;
using Managers.ModuleData.JsonParserClass;
using UnityEngine;
using Logger = ZALMERIOEngine.Log.Logger;


    public class GetAccInfoById : NetRequest
    {
        public GetAccInfoById()
            : base()
        {

        }

        protected override IEnumerator Do_Request(object requestParamterData)
        {
        WWWTool.ReqGetAccInfoByIdData data = requestParamterData as WWWTool.ReqGetAccInfoByIdData;
            string url = MainSceneDataManager.instance.getFormalURL("/entAccount/app/getAccInfoById");
            WWW www = new WWW(url, getForm(data, false));
            yield return www;
            if (www.error != null)
            {
                resetRequestStatus();
                Logger.Log("GET_getAccInfoById request failed : " + www.error);
                this.netRequestTimeOutManager.End_NetRequest(false, www.error, NetRequestTimeOutManager.NetExceType.NetLinkExce, string.Empty);
            }
            else
            {
                if (www.isDone)
                {
                    resetRequestStatus();
                    string responseText = DecryptData(www.text);
                    Logger.Log("req_url="+url+"=>GET_getAccInfoById request ok : " + responseText);
                    if (!string.IsNullOrEmpty(responseText) && JsonHelp.instance.IsRegularJsonStr(responseText))
                    {
                        GetAccInfoById_json dataResponse = JsonReader.Deserialize<GetAccInfoById_json>(responseText);

                        if (null != dataResponse && (!RET_CODE_ERROR.Equals(dataResponse.code)))//请求成功
                        {
                            this.netRequestTimeOutManager.End_NetRequest(true, string.Empty, NetRequestTimeOutManager.NetExceType.NetLinkExce, string.Empty);
                            // curLookupPrizeData must already be set when the reply arrives,
                            // because this writes into it. The value is replaced outright, so a
                            // reply with null data clears earlier supplier details.
                            MainSceneDataManager.instance.curLookupPrizeData.accInfo = dataResponse.data;
                            
                            // Callers must supply a callback here; it receives null and reads
                            // accInfo from the shared data.
                            data.callback(null);
                        }
                        else //服务器错误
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
