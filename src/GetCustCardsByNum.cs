/*
 * Fetches the ids of the user's recent cards and adds them to the shared list in
 * MainSceneDataManager. The parameter is cast to ReqGetRecentCardMaxCountData and posted through
 * getForm; the decrypted reply must be JSON before it is read. On success the returned ids are
 * appended to recentyCardIDs, and the optional callback runs with null, so callers read the list
 * itself. Failures go to the timeout manager and leave the list as it was.
 */
using System.Collections;
using Game.Common.tools;
using WWWTool = Game.Common.tools.WWWTool;
using Managers.ModuleData.JsonParserClass;
using UnityEngine;
using JsonFx.Json;
using ZALMERIOEngine.Log;
using Logger = ZALMERIOEngine.Log.Logger;

    public class GetCustCardsByNum : NetRequest
    {
        public GetCustCardsByNum()
            : base()
        {

        }

        protected override IEnumerator Do_Request(object requestParamterData)
        {
        WWWTool.ReqGetRecentCardMaxCountData data = requestParamterData as WWWTool.ReqGetRecentCardMaxCountData;    
        string url = MainSceneDataManager.instance.getFormalURL("/customerCard/app/getCustCardsByNum");          
            WWW www = new WWW(url, getForm(data,true));
            yield return www;
            if (www.error != null)
            {
                resetRequestStatus();
                Logger.Log("GET_getCustCardsByNum request failed : " + www.error);
                this.netRequestTimeOutManager.End_NetRequest(false, www.error, NetRequestTimeOutManager.NetExceType.NetLinkExce, string.Empty);
            }
            else
            {
                if (www.isDone)
                {
                    resetRequestStatus();
                    string responseText = DecryptData(www.text);
                    Logger.Log("req_url="+url+"=>GET_getCustCardsByNum request ok : " + responseText);
                    if (!string.IsNullOrEmpty(responseText) && JsonHelp.instance.IsRegularJsonStr(responseText))
                    {
                        GetCustCardsByNum_json dataResponse = JsonReader.Deserialize<GetCustCardsByNum_json>(responseText);

                        if (null != dataResponse && (!RET_CODE_ERROR.Equals(dataResponse.code)))//请求成功
                        {
                            this.netRequestTimeOutManager.End_NetRequest(true, string.Empty, NetRequestTimeOutManager.NetExceType.NetLinkExce, string.Empty);

                            // Ids are added only when the list exists and the reply holds at least
                            // one; a null or empty data array changes nothing.
                            if (null != MainSceneDataManager.instance.recentyCardIDs && null != dataResponse.data && dataResponse.data.Length > 0)
                            {
                                // AddRange appends without clearing, so ids build up across calls:
                                // a list holding 3 and 5 plus a reply of 5 and 7 becomes 3, 5, 5,
                                // 7.
                                MainSceneDataManager.instance.recentyCardIDs.AddRange(dataResponse.data);
                            }
                            if (null != data.callback)
                            {
                                // The callback gets null, not the response.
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
                        // An empty or non-JSON reply is reported with the undecrypted text as its
                        // detail.
                        this.netRequestTimeOutManager.End_NetRequest(false, www.text, NetRequestTimeOutManager.NetExceType.NetDataUnValid, string.Empty);
                    }
                }
                
            }
        }
    }
