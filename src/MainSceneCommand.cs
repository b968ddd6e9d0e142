/*
 * Routes main-scene requests to MainSceneProxy. Execute looks the proxy up through the facade,
 * matches the notification's Type string against a fixed set of request names, and calls the
 * matching proxy method with the notification body cast to that request's data type. Type strings
 * not listed are ignored.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Game.Common.tools.WWWTool;

/// <summary>
/// 主界面模块command对象
/// </summary>
public class MainSceneCommand : SimpleCommand
{
    /// <summary>
    /// 命令名
    /// </summary>
    public new static string NAME = "MainSceneCommand";


    public override void Execute(INotification notification)
    {
        // The proxy is looked up on each execution, so it must be registered with the facade
        // before any of these notifications is sent.
        MainSceneProxy proxy = Facade.RetrieveProxy(MainSceneProxy.NAME) as MainSceneProxy;

        // Bodies are converted with 'as', so a body of the wrong type reaches the proxy as null
        // rather than failing here.
        switch (notification.Type)
        {
            // This request takes no body, and the proxy call has no arguments.
            case "Request_meteorExpressionParams":
                {
                    proxy.Request_meteorExpressionParams();
                }
                break;
            case "Request_getRecentCardsList":
                {
                    proxy.Request_getRecentCardList(notification.Body as ReqGetRecentCardsListData);           
                }
                break;        
            case "Request_getCustCardsByNum":
                {               
                    proxy.Request_getCustCardsByNum(notification.Body as ReqGetRecentCardMaxCountData);
                }
                break;
            // Card opening, prize info updates, login and logout records, the prize report, prize
            // tags and the share award go through the proxy's Post_ methods; the rest go through
            // Request_ methods.
            case "Request_doOpenCardById":
                {
                    proxy.Post_doOpenCardById(notification.Body as ReqDoOpenCardByIdData);                
                }
                break;
            case "Request_getPrizeFragmentCountByCondtion":
                {
                    proxy.Request_getPrizeFragmentCountByCondtion(notification.Body as ReqGetPrizeFragmentCountByCondtionData);
                }
                break;
            case "Request_getPrizeList":
                {     
                    proxy.Request_getPrizeList(notification.Body as ReqGetPrizeListData);
                }
                break;
            case "Request_getAccInfoById":
                {
                    proxy.Request_getAccInfoById(notification.Body as ReqGetAccInfoByIdData);             
                }
                break;
            case "Request_getEcWay":
                {   
                    proxy.Request_getEcWay(notification.Body as ReqGetEcWayData);
                }
                break;

            case "Request_getExchangeRecord":
                {
                    proxy.Request_getExchangeRecord(notification.Body as ReqDoEcRecordData);
                }
                break;
            case "Request_doUpdatePrizeInfo":
                {                
                  proxy.Post_doUpdatePrizeInfo(notification.Body as ReqDoUpdatePrizeInfoData);
                }
                break;
            case "Request_getRecentPrizeList":
                {
                   
                    proxy.Request_getRecentPrizeList(notification.Body as ReqGetRecentPrizeListData);
                }
                break;
            case "Request_getHasOpenedCards":
                {
                   
                    proxy.Request_getHasOpenedCards(notification.Body as ReqgetHasOpenedCardsData);
                }
                break;
            // The login and logout records also ignore the body.
            case "Request_doLoginRecord":
                {
                    proxy.Post_doLoginRecord();
                }
                break;


            case "Request_doLogoutRecord":
                {
                    proxy.Post_doLogoutRecord();
                }
                break;

            // Here the body is a plain string. The case name differs from the proxy method's name,
            // as it does for Request_getPrizeTag below.
            case "Request_getDeviceId":
                {
                    proxy.Request_doDeviceId(notification.Body as string);
                }
                break;

            case "Request_doReportPrize":
                {
                    proxy.Post_doReportPrize(notification.Body as ReqDoReportPrize);
                }
                break;

            case "Request_getPrizeTag":
                {
                    proxy.Post_doGetPrizeTag(notification.Body as ReqGetPrizeTagData);
                }
                break;

            // This type string has no Request_ prefix, so senders must use exactly this name to
            // reach the share award post.
            case "ReqGetShareSuccessAwardDate":
                {
                    proxy.Post_doSheareSuccessAward(notification.Body as ReqGetShareSuccessAwardDate);
                }
                break;
        }
    }
}
