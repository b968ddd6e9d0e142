/*
 * Posts a prize report and hands the parsed reply to the caller. The parameter is cast to
 * ReqDoReportPrize and sent through getForm; the decrypted text must be non-empty JSON before it
 * is deserialized. The outcome goes to the timeout manager as one of four kinds: success, link
 * error when WWW itself fails, server error for a RET_CODE_ERROR or null reply, or invalid data.
 */
using System.Collections;
using Game.Common.tools;
using WWWTool = Game.Common.tools.WWWTool;
using JsonFx.Json;
using ZALMERIOEngine.Log;
using Managers.ModuleData.JsonParserClass;
using UnityEngine;
using Logger = ZALMERIOEngine.Log.Logger;


    public class DoReportPrize : NetRequest
    {
        public DoReportPrize()
            : base()
        {
        }

        protected override IEnumerator Do_Request(object requestParamterData)
        {
            WWWTool.ReqDoReportPrize data = requestParamterData as WWWTool.ReqDoReportPrize;
            string url = MainSceneDataManager.instance.getFormalURL("/report/app/reportPrize");
            WWW www = new WWW(url, getForm(data, false));
            yield return www;
            if (www.error != null)
            {
                // resetRequestStatus runs before End_NetRequest on each reporting path, so the
                // status is cleared before the outcome is reported.
                resetRequestStatus();
                Logger.Log("POST_doReportPrize Fail->" + www.error);
                this.netRequestTimeOutManager.End_NetRequest(false, www.error, NetRequestTimeOutManager.NetExceType.NetLinkExce, string.Empty);
            }
            else
            {
                if (www.isDone)
                {
                    resetRequestStatus();
                    string responseText = DecryptData(www.text);
                    Logger.Log("POST_doReportPrize OK->" + responseText);
                    if (!string.IsNullOrEmpty(responseText) && JsonHelp.instance.IsRegularJsonStr(responseText))
                    {
                        DoReportPrize_json dataResponse = JsonReader.Deserialize<DoReportPrize_json>(responseText);

                        // Nothing is stored here; the callback, when set, is the only consumer of
                        // the reply.
                        if (null != dataResponse && (!RET_CODE_ERROR.Equals(dataResponse.code)))//请求成功
                        {
                            this.netRequestTimeOutManager.End_NetRequest(true, string.Empty, NetRequestTimeOutManager.NetExceType.NetLinkExce, string.Empty);
                            if (null != data.callback)
                            {
                                data.callback(dataResponse);
                            }
                        }
                        else  //服务器错误
                        {
                            // The server's msg is passed on when a reply object exists; a null
                            // reply gives an empty message.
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
