/*
 * Each class posts a form to one server path, waits for the reply and settles it in one of three
 * ways: a transport error, a parsed reply whose code is not RET_CODE_ERROR, or an empty, non-JSON
 * or error reply. Every finished reply first calls resetRequestStatus and then ends with one
 * netRequestTimeOutManager.End_NetRequest call carrying a success flag and an exception kind.
 * Successful replies are written into fields of MainSceneDataManager.instance, which callers then
 * read, and most requests call the caller's callback afterwards.
 */
using ZALMERIOEngine.Managers;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ZALMERIOEngine.Log;
using Managers.ModuleData;
using JsonParserClass = Managers.ModuleData.JsonParserClass;
using Game.Common.tools.WWWTool;
using System;
using Logger = ZALMERIOEngine.Log.Logger;


#region 网络请求相关数据请求类

#region 【BigMeteorPrize】
/// <summary>
/// Fetches the player's opened cards and replaces recentyOpenCards with them, or clears it when the
/// server sends no data.
/// </summary>
public class GetHasOpenedCards : NetRequest
{
    /// <summary>
    /// The URL is built from the fixed path through getFormalURL, and everything after the yield
    /// runs only once the reply is in.
    /// </summary>
    protected override IEnumerator Do_Request(object requestParamterData)
    {
        // Cast with as, so request data of another type leaves data null, and the later
        // data.callback read throws NullReferenceException.
        ReqgetHasOpenedCardsData data = requestParamterData as ReqgetHasOpenedCardsData;
        string url = MainSceneDataManager.instance.getFormalURL("/customerCard/app/getHasOpenedCards");
        WWWForm form = getForm(data,false);
        WWW www = new WWW(url, form);
        // Yielding the WWW suspends the coroutine until the download ends with text or an error.
        yield return www;

        // A non-null error string means the transport failed, and the body is never read.
        if (www.error != null)
        {
            // The lock is released on every finished response, so a new call can start even when
            // this one ends in failure.
            resetRequestStatus();
            Logger.Log("GET_getHasOpenedCards request failed : " + www.error);
            // NetLinkExce with the transport message marks a connection failure rather than a bad
            // reply.
            netRequestTimeOutManager.End_NetRequest(false, www.error, NetRequestTimeOutManager.NetExceType.NetLinkExce);
        }
        else if (www.isDone)
        {
            resetRequestStatus();
            // The decrypted text is logged in full with the URL before any check.
            string decryptData = DecryptData(www.text);
            Logger.Log("req_url=" + url + "=>GET_getHasOpenedCards request ok : " + decryptData);
            // Empty text, or text that fails IsRegularJsonStr, skips parsing and goes to the
            // NetDataUnValid branch.
            if (!string.IsNullOrEmpty(decryptData) && JsonHelp.instance.IsRegularJsonStr(decryptData))
            {
                // The fixed request form is sent unencrypted, so DecryptData returns the text as
                // it came, apart from HTML decoding.
                JsonParserClass.GetHasOpenedCards_json GetHasOpenedCards_ins = JsonFx.Json.JsonReader.Deserialize<JsonParserClass.GetHasOpenedCards_json>(decryptData);
                // Any code except RET_CODE_ERROR ("1000") counts as success, including a missing
                // code.
                if (GetHasOpenedCards_ins != null && !RET_CODE_ERROR.Equals(GetHasOpenedCards_ins.code))
                {
                    // Success is reported first, then the shared list is set, then the callback
                    // runs, so the callback sees the new list.
                    netRequestTimeOutManager.End_NetRequest(true, string.Empty, NetRequestTimeOutManager.NetExceType.NetLinkExce);
                    // The instance was already checked for null above, so only a null data array
                    // leads to the clear.
                    if (GetHasOpenedCards_ins == null||GetHasOpenedCards_ins.data==null)
                    {
                        MainSceneDataManager.instance.recentyOpenCards.Clear();
                    }
                    else
                    {
                        // A fresh list copies the array, so a later response cannot alter a list
                        // the UI already holds.
                        MainSceneDataManager.instance.recentyOpenCards=new List<JsonParserClass.CardData>(GetHasOpenedCards_ins.data);
                    }
                    if (data.callback != null)
                    {
                        // The callback gets null; the cards are read from recentyOpenCards
                        // instead.
                        data.callback(null);
                    }
                }
                else
                {
                    // Reached also when the parsed object is null.
                    netRequestTimeOutManager.End_NetRequest(false, null == GetHasOpenedCards_ins ? string.Empty : GetHasOpenedCards_ins.msg, NetRequestTimeOutManager.NetExceType.NetServerExce);
                }
            }
            else
            {
                netRequestTimeOutManager.End_NetRequest(false, www.text, NetRequestTimeOutManager.NetExceType.NetDataUnValid);
            }
        }
    }
}

/// <summary>
/// Appends the server's recent card IDs to recentyCardIDs and passes the new total count to the
/// callback.
/// </summary>
public class GetRecentCardsList : NetRequest
{
    /// <summary>
    /// Same request shape as the opened-cards request, but the stored list grows instead of being
    /// replaced, and the callback gets a number.
    /// </summary>
    protected override IEnumerator Do_Request(object requestParamterData)
    {
        // As with every request here, an object of another type leaves data null.
        ReqGetRecentCardsListData data = requestParamterData as ReqGetRecentCardsListData;
        string url = MainSceneDataManager.instance.getFormalURL("/customerCard/app/getRecentCardsList");
        // Sent unencrypted, like the opened-cards form.
        WWWForm form = getForm(data,false);
        WWW www = new WWW(url, form);
        yield return www;

        if (www.error != null)
        {
            // The status is released before logging and reporting, as on every error path here.
            resetRequestStatus();
            Logger.Log("GET_getRecentCardsList request failed : " + www.error);
            netRequestTimeOutManager.End_NetRequest(false, www.error, NetRequestTimeOutManager.NetExceType.NetLinkExce);
        }
        else if (www.isDone)
        {
            resetRequestStatus();
            string decryptData = DecryptData(www.text);
            Logger.Log("req_url=" + url + "=>GET_getRecentCardsList request ok : " + decryptData);
            if (!string.IsNullOrEmpty(decryptData) && JsonHelp.instance.IsRegularJsonStr(decryptData))
            {
                JsonParserClass.GetRecentCardsList_json GetRecentCardsList_ins = JsonFx.Json.JsonReader.Deserialize<JsonParserClass.GetRecentCardsList_json>(decryptData);
                // A reply without the error code counts as success even if its data is missing.
                if (GetRecentCardsList_ins != null && !RET_CODE_ERROR.Equals(GetRecentCardsList_ins.code))
                {
                    netRequestTimeOutManager.End_NetRequest(true, string.Empty, NetRequestTimeOutManager.NetExceType.NetLinkExce);
                    // IDs are appended, not replacing what is there, so two calls in a row add the
                    // same IDs twice; the callback gets the summed count, e.g. 3 stored plus 5
                    // received gives 5+3 = 8.
                    if (GetRecentCardsList_ins.data != null && GetRecentCardsList_ins.data.Length > 0)
                    {
                        MainSceneDataManager.instance.recentyCardIDs.AddRange(GetRecentCardsList_ins.data);
                    }

                    // The callback also runs when no IDs came, passing the unchanged stored count,
                    // e.g. 3.
                    if (data.callback != null)
                    {
                        // The count is read after AddRange, so it includes this reply's IDs.
                        data.callback(MainSceneDataManager.instance.recentyCardIDs.Count);
                    }
                }
                else
                {
                    // The failure message is msg, or empty when the reply did not deserialize.
                    netRequestTimeOutManager.End_NetRequest(false, null == GetRecentCardsList_ins ? string.Empty : GetRecentCardsList_ins.msg, NetRequestTimeOutManager.NetExceType.NetServerExce);
                }
            }
            else
            {
                // The raw text goes to the manager as the reason for NetDataUnValid.
                netRequestTimeOutManager.End_NetRequest(false, www.text, NetRequestTimeOutManager.NetExceType.NetDataUnValid);
            }
        }
    }
}

/// <summary>
/// Loads the prize tags; unlike the card requests, this response carries its code and msg inside a
/// head object.
/// </summary>
public class GetPrizeTag : NetRequest
{
    /// <summary>
    /// Same request shape, sent unencrypted to a path outside the customerCard ones.
    /// </summary>
    protected override IEnumerator Do_Request(object requestParamterData)
    {
        ReqGetPrizeTagData data = requestParamterData as ReqGetPrizeTagData;
        string url = MainSceneDataManager.instance.getFormalURL("/app/getPrizeTag");
        // The full URL is logged before sending, so a failed request still shows where it went.
        Logger.Log("URL:::" + url);
        WWWForm form = getForm(data,false);
        WWW www = new WWW(url, form);
        yield return www;

        if (www.error != null)
        {
            resetRequestStatus();
            Logger.Log("GetPrizeTag request failed : " + www.error);
            netRequestTimeOutManager.End_NetRequest(false, www.error, NetRequestTimeOutManager.NetExceType.NetLinkExce);
        }
        else if (www.isDone)
        {
            resetRequestStatus();
            string decryptData = DecryptData(www.text);
            Logger.Log("req_url=" + url + "=>GetPrizeTag request ok : " + decryptData);
            if (!string.IsNullOrEmpty(decryptData) && JsonHelp.instance.IsRegularJsonStr(decryptData))
            {
                JsonParserClass.GetPrizeTag_json GetPrizeTag_ins = JsonFx.Json.JsonReader.Deserialize<JsonParserClass.GetPrizeTag_json>(decryptData);
                // Both the error check here and the failure message below read the head object,
                // not top-level fields.
                if (GetPrizeTag_ins != null && !RET_CODE_ERROR.Equals(GetPrizeTag_ins.head.code))
                {
                    netRequestTimeOutManager.End_NetRequest(true, string.Empty, NetRequestTimeOutManager.NetExceType.NetLinkExce);
                    // The tags are replaced only when the list already exists and the server sent
                    // at least one tag, so an empty reply keeps the old tags.
                    if (MainSceneDataManager.instance.prizeTag != null && GetPrizeTag_ins.data != null && GetPrizeTag_ins.data.Length > 0)
                    {
                        // A new list built from the array replaces the old one, so the old list
                        // object is left as it was.
                        MainSceneDataManager.instance.prizeTag = new List<JsonParserClass.PrizeTag>(GetPrizeTag_ins.data);
                    }
                    if (data.callback != null)
                    {
                        // The callback gets null and is expected to read prizeTag itself.
                        data.callback(null);
                    }
                }
                else
                {
                    // The failure message comes from head.msg.
                    netRequestTimeOutManager.End_NetRequest(false, null == GetPrizeTag_ins ? string.Empty : GetPrizeTag_ins.head.msg, NetRequestTimeOutManager.NetExceType.NetServerExce);
                }
            }
            else
            {
                // Unparsable replies are reported with the raw text.
                netRequestTimeOutManager.End_NetRequest(false, www.text, NetRequestTimeOutManager.NetExceType.NetDataUnValid);
            }
        }
    }
}
/*新增 获取分享大流星送积分*/
public class GetShareSuccessAward : NetRequest
{
    /// <summary>
    /// Sends an encrypted form to the share-prize path and, on success, keeps the parsed reply for
    /// later readers.
    /// </summary>
    protected override IEnumerator Do_Request(object requestParamterData)
    {
        // The request data type is ReqGetShareSuccessAwardDate; any other object leaves data null.
        ReqGetShareSuccessAwardDate data = requestParamterData as ReqGetShareSuccessAwardDate;
        string url = MainSceneDataManager.instance.getFormalURL("/customerCard/app/doSharePrizeInfo");
        Debug.Log("分享的址址"+url);
        // Encrypting makes a new per-request key, which the reply's decryption then uses.
        WWWForm form = getForm(data,true);
        WWW www = new WWW(url, form);
        // The coroutine resumes here when the reply or the error is in.
        yield return www;

        if (www.error != null)
        {
            resetRequestStatus();
            Logger.Log("分享出错返回地址 : " + www.error);
            netRequestTimeOutManager.End_NetRequest(false, www.error, NetRequestTimeOutManager.NetExceType.NetLinkExce);
        }
        else if (www.isDone)
        {
            resetRequestStatus();
            // The reply is decrypted with the key set up when the form was built, so getForm must
            // run before this.
            string decryptData = DecryptData(www.text);
            Logger.Log("分享成功req_url=" + url + "=>GetPrizeTag request ok : " + decryptData);
            if (!string.IsNullOrEmpty(decryptData) && JsonHelp.instance.IsRegularJsonStr(decryptData))
            {
                JsonParserClass.DoSharePrizeInfo_json GetSharePrizeInfo_ins = JsonFx.Json.JsonReader.Deserialize<JsonParserClass.DoSharePrizeInfo_json>(decryptData);
                // As in GetPrizeTag, the code sits under head.
                if (GetSharePrizeInfo_ins != null && !RET_CODE_ERROR.Equals(GetSharePrizeInfo_ins.head.code))
                {
                    netRequestTimeOutManager.End_NetRequest(true, string.Empty, NetRequestTimeOutManager.NetExceType.NetLinkExce);
                    // The guard tests recentyCardIDs, not the share data, before storing the whole
                    // response object.
                    if (MainSceneDataManager.instance.recentyCardIDs != null && GetSharePrizeInfo_ins.data != null)
                    {
                        // The whole response object is stored, head included, so readers reach the
                        // award through its data field.
                        MainSceneDataManager.instance.sharePrizeInfo_json = GetSharePrizeInfo_ins;
                    }
                    if (data.callback != null)
                    {
                        // The callback gets null; the award is read from sharePrizeInfo_json.
                        data.callback(null);
                    }
                }
                else
                {
                    // The failure message comes from head.msg.
                    netRequestTimeOutManager.End_NetRequest(false, null == GetSharePrizeInfo_ins ? string.Empty : GetSharePrizeInfo_ins.head.msg, NetRequestTimeOutManager.NetExceType.NetServerExce);
                }
            }
            else
            {
                // Unparsable replies are reported with the raw text.
                netRequestTimeOutManager.End_NetRequest(false, www.text, NetRequestTimeOutManager.NetExceType.NetDataUnValid);
            }
        }
    }
}
#endregion

#region 【SceneCommon】
/// <summary>
/// Fetches how many fragments of one prize the player owns, writes the count into the prize being
/// viewed, and hands the raw data to the callback.
/// </summary>
public class GetPrizeFragmentCountByCondtion : NetRequest
{
    /// <summary>
    /// Sends an unencrypted form to the fragment-count path; the parameter name differs from the
    /// other requests, but its role is the same.
    /// </summary>
    protected override IEnumerator Do_Request(object reqParamterData)
    {
        ReqGetPrizeFragmentCountByCondtionData data = reqParamterData as ReqGetPrizeFragmentCountByCondtionData;
        // String is the same type as string.
        String url = MainSceneDataManager.instance.getFormalURL("/customerCard/app/getPrizeFragmentCountByCondtion");
        WWWForm form = getForm(data,false);
        WWW www = new WWW(url,form);
        yield return www;


        if (www.error != null)
        {
            resetRequestStatus();
            Logger.Log("Get_getPrizeFragmentCountByCondtion request failed : " + www.error);
            netRequestTimeOutManager.End_NetRequest(false, www.error, NetRequestTimeOutManager.NetExceType.NetLinkExce);
        }
        else if (www.isDone)
        {
            resetRequestStatus();
            string decryptData = DecryptData(www.text);
            Logger.Log("req_url=" + url + "=>Get_getPrizeFragmentCountByCondtion request ok : " + decryptData);
            if (!string.IsNullOrEmpty(decryptData) && JsonHelp.instance.IsRegularJsonStr(decryptData))
            {
                JsonParserClass.GetPrizeFragmentCountByCondtion_json getPrizeFragmentCountByCondtion_ins = JsonFx.Json.JsonReader.Deserialize<JsonParserClass.GetPrizeFragmentCountByCondtion_json>(decryptData);
                // A missing code also passes, as in the other requests here.
                if (getPrizeFragmentCountByCondtion_ins != null && !RET_CODE_ERROR.Equals(getPrizeFragmentCountByCondtion_ins.code))
                {
                    netRequestTimeOutManager.End_NetRequest(true, string.Empty, NetRequestTimeOutManager.NetExceType.NetLinkExce);
                    // The count is written only when a prize is being viewed and has prizeInfo;
                    // the callback still runs either way, possibly with null data.
                    if (MainSceneDataManager.instance.curLookupPrizeData != null && MainSceneDataManager.instance.curLookupPrizeData.prizeInfo != null && getPrizeFragmentCountByCondtion_ins.data != null)
                    {
                        // Only fragmentNum is copied; the prize's other fields keep whatever an
                        // earlier request put there.
                        MainSceneDataManager.instance.curLookupPrizeData.prizeInfo.userObtainFragments = getPrizeFragmentCountByCondtion_ins.data.fragmentNum;
                    }
                    if (data.callback != null)
                    {
                        // The callback gets the data object itself, not null as most requests here
                        // pass.
                        data.callback(getPrizeFragmentCountByCondtion_ins.data);
                    }
                }
                else
                {
                    // The failure message is msg, or empty when the reply did not deserialize.
                    netRequestTimeOutManager.End_NetRequest(false, null == getPrizeFragmentCountByCondtion_ins ? string.Empty : getPrizeFragmentCountByCondtion_ins.msg, NetRequestTimeOutManager.NetExceType.NetServerExce);
                }
            }
            else
            {
                // Unparsable replies are reported with the raw text.
                netRequestTimeOutManager.End_NetRequest(false, www.text, NetRequestTimeOutManager.NetExceType.NetDataUnValid);
            }

        }
    }
}

/// <summary>
/// Loads one prize's details by ID into curLookupPrizeData.
/// </summary>
public class GetPrizeList : NetRequest
{
    /// <summary>
    /// Sends an unencrypted form to getPrizeInfoById and replaces the viewed prize's info with the
    /// reply.
    /// </summary>
    protected override IEnumerator Do_Request(object requestParamterData)
    {
        ReqGetPrizeListData data = requestParamterData as ReqGetPrizeListData;
        string url = MainSceneDataManager.instance.getFormalURL("/prize/app/getPrizeInfoById");
        WWWForm form = getForm(data,false);
        WWW www = new WWW(url, form);
        yield return www;

        if (www.error != null)
        {
            resetRequestStatus();
            Logger.Log("GET_getPrizeList request failed : " + www.error);
            netRequestTimeOutManager.End_NetRequest(false, www.error, NetRequestTimeOutManager.NetExceType.NetLinkExce);
        }
        else if (www.isDone)
        {
            resetRequestStatus();
            string decryptData = DecryptData(www.text);
            Logger.Log("req_url=" + url + "=>GET_getPrizeList request ok : " + decryptData);
            if (!string.IsNullOrEmpty(decryptData) && JsonHelp.instance.IsRegularJsonStr(decryptData))
            {
                JsonParserClass.GetPrizeList_json GetPrizeList_ins = JsonFx.Json.JsonReader.Deserialize<JsonParserClass.GetPrizeList_json>(decryptData);
                if (GetPrizeList_ins != null && !RET_CODE_ERROR.Equals(GetPrizeList_ins.code))
                {
                    netRequestTimeOutManager.End_NetRequest(true, string.Empty, NetRequestTimeOutManager.NetExceType.NetLinkExce);
                    // curLookupPrizeData must already exist. The ID is written onto the received
                    // object, so if data is null the next line throws.
                    MainSceneDataManager.instance.curLookupPrizeData.prizeInfo = GetPrizeList_ins.data;
                    // The ID from the request overwrites whatever the reply held, so prizeID
                    // matches the ID that was asked for.
                    MainSceneDataManager.instance.curLookupPrizeData.prizeInfo.prizeID = data.prizeId;
                    // The callback is called without a null check, so this request must always be
                    // given one.
                    data.callback(null);
                }
                else
                {
                    // The failure message is msg, or empty when the reply did not deserialize.
                    netRequestTimeOutManager.End_NetRequest(false, null == GetPrizeList_ins ? string.Empty : GetPrizeList_ins.msg, NetRequestTimeOutManager.NetExceType.NetServerExce);
                }
            }
            else
            {
                // Unparsable replies are reported with the raw text.
                netRequestTimeOutManager.End_NetRequest(false, www.text, NetRequestTimeOutManager.NetExceType.NetDataUnValid);
            }
        }
    }
}

#endregion

#region 【SceneExchange】
/// <summary>
/// 兑换记录相关  
/// </summary>
public class GetRecentPrizeList : NetRequest
{
    /// <summary>
    /// Fetches the player's recent prize records with an encrypted form and keeps them in
    /// myPrizeInfos.
    /// </summary>
    protected override IEnumerator Do_Request(object requestParamterData)
    {
        ReqGetRecentPrizeListData data = requestParamterData as ReqGetRecentPrizeListData;
        string url = MainSceneDataManager.instance.getFormalURL("/prizeExchange/app/getRecentPrizeList");
        // true builds an encrypted form, whose key the reply's decryption then needs.
        WWWForm form = getForm(data,true);
        WWW www = new WWW(url,form);

        yield return www;

        if (www.error != null)
        {
            resetRequestStatus();
            Logger.Log("GET_getRecentPrizeList request failed : " + www.error);
            netRequestTimeOutManager.End_NetRequest(false, www.error, NetRequestTimeOutManager.NetExceType.NetLinkExce);
        }
        else if (www.isDone)
        {
            resetRequestStatus();
            string decryptData = DecryptData(www.text);
            Logger.Log("req_url=" + url + "=>GET_getRecentPrizeList request ok : " + decryptData);
            if (!string.IsNullOrEmpty(decryptData) && JsonHelp.instance.IsRegularJsonStr(decryptData))
            {
                JsonParserClass.GetRecentPrizeList_json GetRecentPrizeList_ins = JsonFx.Json.JsonReader.Deserialize<JsonParserClass.GetRecentPrizeList_json>(decryptData);
                if (GetRecentPrizeList_ins != null && !RET_CODE_ERROR.Equals(GetRecentPrizeList_ins.code))
                {
                    netRequestTimeOutManager.End_NetRequest(true, string.Empty, NetRequestTimeOutManager.NetExceType.NetLinkExce);
                    // An empty or missing array leaves the previous myPrizeInfos in place; unlike
                    // the prize-tag request, the existing list is not tested first.
                    if (GetRecentPrizeList_ins.data != null && GetRecentPrizeList_ins.data.Length > 0)
                    {
                        // A new list built from the array replaces the old one.
                        MainSceneDataManager.instance.myPrizeInfos = new List<JsonParserClass.MyPrizeInfo>(GetRecentPrizeList_ins.data);
                    }
                    if (data.callback != null)
                    {
                        // The callback gets null and reads myPrizeInfos itself.
                        data.callback(null);
                    }
                }
                else
                {
                    // The failure message is msg, or empty when the reply did not deserialize.
                    netRequestTimeOutManager.End_NetRequest(false, null == GetRecentPrizeList_ins ? string.Empty : GetRecentPrizeList_ins.msg, NetRequestTimeOutManager.NetExceType.NetServerExce);
                }
            }
            else
            {
                // Unparsable replies are reported with the raw text.
                netRequestTimeOutManager.End_NetRequest(false, www.text, NetRequestTimeOutManager.NetExceType.NetDataUnValid);
            }
        }
    }
}

#endregion

#region 【SceneLevelE31】
/// <summary>
/// 流星属性系数配置
/// </summary>
public class MeteorExpressionParams : NetRequest
{
    /// <summary>
    /// Reads the meteor frequency, speed and star interval settings; no callback is called.
    /// </summary>
    protected override IEnumerator Do_Request(object reqParamterData)
    {
        // No request data type is cast; the parameter goes straight into an encrypted form.
        string url = MainSceneDataManager.instance.getFormalURL("/controlConfig/app/getConfigInfo");

        WWWForm form = getForm(reqParamterData,true);
        WWW www = new WWW(url,form);
        yield return www;

        if (www.error != null)
        {
            resetRequestStatus();
            // The failure is logged only at DEBUG level, while the success log below always runs.
            if (Logger.LOG_LEVEL == LogLevel.DEBUG)
            {
                Logger.Log("GET_meteorExpressionParams request failed : " + www.error);
            }
            netRequestTimeOutManager.End_NetRequest(false, www.error, NetRequestTimeOutManager.NetExceType.NetLinkExce);
        }
        else if (www.isDone)
        {
            resetRequestStatus();
            string decryptData = DecryptData(www.text);
            Logger.Log("req_url=" + url + "=>GET_meteorExpressionParams request ok : " + decryptData);
            if (!string.IsNullOrEmpty(decryptData) && JsonHelp.instance.IsRegularJsonStr(decryptData))
            {
                JsonParserClass.GetConfigInfo_json getConfigInfo_ins = JsonFx.Json.JsonReader.Deserialize<JsonParserClass.GetConfigInfo_json>(decryptData);
                // data is part of the success test here, so a reply without it is reported as a
                // server error before any setting is touched.
                if (getConfigInfo_ins != null && getConfigInfo_ins.data != null && !RET_CODE_ERROR.Equals(getConfigInfo_ins.code))
                {
                    // The three settings are copied straight from the reply with no range check:
                    // starFrequency to the frequency rate, starFlySpeed to the speed rate,
                    // getStarTime to the interval time.
                    MainSceneDataManager.instance.meteorFrequencyRate = getConfigInfo_ins.data.starFrequency;
                    MainSceneDataManager.instance.meteorSpeedRate = getConfigInfo_ins.data.starFlySpeed;
                    MainSceneDataManager.instance.starBabyZaiXingIntervalTime = getConfigInfo_ins.data.getStarTime;

                    // Only the first successful load after startup dispatches the restart event,
                    // so the meteors first appear only once their settings are known.
                    if (!GameConfig.everInitLogined)
                    {
                        // The flag is set before the dispatch, so a handler that leads to another
                        // load finds it set and the event is not sent twice; false is passed as
                        // the event's argument.
                        GameConfig.everInitLogined = true;
                        //流星一起出来
                        EventManager.Dispatch(EventManager.instance, "TOUCH_Restart_Meteor", false);
                    }
                    // Unlike the other requests, success is reported to the timeout manager after
                    // the shared data is applied.
                    netRequestTimeOutManager.End_NetRequest(true, string.Empty, NetRequestTimeOutManager.NetExceType.NetLinkExce);
                }
                else
                {
                    // The failure message is msg, or empty when the reply did not deserialize.
                    netRequestTimeOutManager.End_NetRequest(false, null == getConfigInfo_ins ? string.Empty : getConfigInfo_ins.msg, NetRequestTimeOutManager.NetExceType.NetServerExce);
                }
            }
            else
            {
                // Unparsable replies are reported with the raw text.
                netRequestTimeOutManager.End_NetRequest(false, www.text, NetRequestTimeOutManager.NetExceType.NetDataUnValid);
            }
        }
    }
}

#endregion
#endregion
