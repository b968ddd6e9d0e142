/*
 * Requests the device id from the server, stores the returned id and version data, and decides
 * whether to show the update panel before the main scene starts its own requests. Do_Request posts
 * the parameters, decrypts and checks the reply, then writes AppID, serverVesion and bundleUrl
 * into GameConfig. continueNormal is the shared continuation. It runs at once when no update is
 * flagged; otherwise it travels inside VersionUpdateData with the update-panel notification.
 */
using System.Collections;
using Game.Common.tools;
using WWWTool = Game.Common.tools.WWWTool;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using JsonFx.Json;
using Managers.ModuleData.JsonParserClass;
using ZALMERIOEngine.Log;
using Logger = ZALMERIOEngine.Log.Logger;

public class GetDeviceId : NetRequest
{
    public GetDeviceId()
        : base()
    {

    }

    protected override IEnumerator Do_Request(object reqParamterData)
    {
        string url = MainSceneDataManager.instance.getFormalURL("/customerDevice/app/getDeviceId");
        WWW www = new WWW(url, getForm(reqParamterData,false));
        yield return www;
        if (www.error != null)
        {
            resetRequestStatus();
            // This log call and the success log below pass this as a second argument.
            Logger.Log("Get_doDeviceId Fail->" + www.error,this);
            this.netRequestTimeOutManager.End_NetRequest(false, www.error, NetRequestTimeOutManager.NetExceType.NetLinkExce, string.Empty);
        }
        else
        {
            if (www.isDone)
            {
                resetRequestStatus();
                string responseText = DecryptData(www.text);
                Logger.Log("req_url=" + url + "=>Get_doDeviceId OK->" + responseText,this);
                if (!string.IsNullOrEmpty(responseText) && JsonHelp.instance.IsRegularJsonStr(responseText))
                {
                    GetDeviceId_json dataResponse = JsonReader.Deserialize<GetDeviceId_json>(responseText);

                    if (null != dataResponse && (!RET_CODE_ERROR.Equals(dataResponse.code)))//请求成功
                    {
                        this.netRequestTimeOutManager.End_NetRequest(true, string.Empty, NetRequestTimeOutManager.NetExceType.NetLinkExce, string.Empty);
                       
                        // A success reply is expected to carry data. The id, version and download
                        // URL are stored globally before any branching, so both paths below see
                        // them.
                        GameConfig.AppID = dataResponse.data.id;
                        GameConfig.serverVesion = dataResponse.data.version;
                        GameConfig.bundleUrl = dataResponse.data.downloadUrl;
                        // continueNormal is passed as a delegate so whoever handles the
                        // update-panel notification can resume the start with the same steps as
                        // the no-update path.
                        WWWTool.VersionUpdateData versionUpdateData = new WWWTool.VersionUpdateData(dataResponse.data.updateFlag,dataResponse.data.downloadUrl,dataResponse.data.updateContent,continueNormal);
                        // Only the optional and forced flags show the panel; any other flag value
                        // continues straight away.
                        if (versionUpdateData.updateFlag == (int)VersionType.OPTIONAL_UPDATE || versionUpdateData.updateFlag == (int)VersionType.FORCE_UPDATE)
                        {
                            Facade.Instance.SendNotification("SHOW_UPDATAVERSION_PANEL", versionUpdateData);
                        }
                        else
                        {
                            continueNormal();
                        }                        
                    }
                    else //服务器错误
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
    
    public void continueNormal()
    {
        // Uses >=, so the device id is logged at INFO and at every level that compares greater.
        if(Logger.LOG_LEVEL>=LogLevel.INFO)
        {
            NGUIDebug.Log("device id------->"+GameConfig.AppID);
        }
        
        // Marks the session as logged in, as DoLoginRecord does on success. It then requests the
        // recent cards list with AppID and the main view's callback, followed by the meteor
        // expression parameters. GetComponent returns null when uiRoot2D has no MainSceneView, and
        // reading the callback would then throw, so the view must be attached before this runs.
        GameConfig.inkeepLogined = true;
        //对外主页面显示最近卡牌
        Facade.Instance.SendNotification(MainSceneCommand.NAME,new WWWTool.ReqGetRecentCardsListData(GameConfig.AppID,(Scene.Instance.uiRoot2D.GetComponent<MainSceneView>().getRecentCardsListCallback)), "Request_getRecentCardsList");
        Facade.Instance.SendNotification(MainSceneCommand.NAME, null, "Request_meteorExpressionParams");
    }
}
