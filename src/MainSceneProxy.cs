/*
 * Serves as a PureMVC data proxy registered under NAME. It keeps panel state in plain get/set
 * properties and forwards each network call to one request object that is created with the proxy
 * and reused on every call. It also builds untyped ArrayList view data for the card and prize
 * lists from MainSceneDataManager. The login, logout and device-id calls assemble their request
 * data here from GameConfig and the scene counters; the other calls pass the caller's data through
 * unchanged.
 */
using System.Collections;
using System.Collections.Generic;
using Managers.ModuleData.JsonParserClass;
using Game.Common.tools.WWWTool;
using Assets.Scripts.Net.Protocol;
using PureMVC.Patterns;

public class MainSceneProxy : Proxy
{
    /// <summary>
    /// The new modifier hides the base Proxy's NAME, and the constructor passes this value to the
    /// base so the facade can look the proxy up by it.
    /// </summary>
    public static new string NAME = "MainSceneProxy";
	private TreasureBoxType _treasureBoxType;
    private int _index;
    private string _txtPostInput;  //世界分享中文本框的值
    private int _recentyObtainItemNum; //最近获得列表条目总数
    private int _totalAwardItemNum;    //我的奖品列表条目总数

    /// <summary>
    /// 拿到卡牌碎片后的卡牌数量
    /// </summary>
    public int gainedCardAmount { get; set; }
    private int _clickedNum;  //点击次数
    /// <summary>
    /// Starts at 1 rather than 0 until something sets it.
    /// </summary>
    private int _MyAwardNum = 1;  //我的奖品总数量

    private AwardMsgUp _awardMsgUp;

    public BeforeFragPanelInfo _beforeFragPanelInfo;

    public AfterFragPanelInfo _afterFragPanelInfo;

    public AdvertisementPanelInfo _advertisementPanelInfo;


// net
    private DoLoginRecord DoLoginRecord_ins = new DoLoginRecord();
    /// <summary>
    /// One request object per endpoint, built along with the proxy; the methods below reuse these
    /// on every call instead of creating new ones.
    /// </summary>
    private DoLoginoutRecord DoLoginoutRecord_ins = new DoLoginoutRecord();
    private MeteorExpressionParams MeteorExpressionParams_ins = new MeteorExpressionParams();
    private GetDeviceId GetDeviceId_ins = new GetDeviceId();
    private GetCustCardsByNum GetCustCardsByNum_ins = new GetCustCardsByNum();
    private GetRecentCardsList GetRecentCardsList_ins = new GetRecentCardsList();
    private DoOpenCardById DoOpenCardById_ins = new DoOpenCardById();
    private GetPrizeFragmentCountByCondtion GetPrizeFragmentCountByCondtion_ins = new GetPrizeFragmentCountByCondtion();
    private GetPrizeList GetPrizeList_ins = new GetPrizeList();
    private GetAccInfoById GetAccInfoById_ins = new GetAccInfoById();
    private GetExchangeRecord GetExchangeRecord_ins = new GetExchangeRecord();
    private DoUpdatePrizeInfo DoUpdatePrizeInfo_ins = new DoUpdatePrizeInfo();
    private GetRecentPrizeList GetRecentPrizeList_ins = new GetRecentPrizeList();
    private GetEcWay GetEcWay_ins = new GetEcWay();
    private GetHasOpenedCards GetHasOpenedCards_ins = new GetHasOpenedCards();
    private DoReportPrize DoReportPrize_ins = new DoReportPrize();
    private GetPrizeTag GetPrizeTag_ins = new GetPrizeTag();
    private GetShareSuccessAward GetShareSuccessAward_ins = new GetShareSuccessAward();


    /// <summary>
    /// These properties only read and write their backing fields, with no validation or change
    /// notification.
    /// </summary>
    public TreasureBoxType treasureBoxType { get { return _treasureBoxType; } set { _treasureBoxType = value; } }
    public int index { get { return _index; } set { _index = value; } }
	public string txtPostInput { get { return _txtPostInput; } set { _txtPostInput = value; }  }
    public int recentyObtainItemNum { get { return _recentyObtainItemNum; } set { _recentyObtainItemNum = value; } }
    public int totalAwardItemNum { get { return _totalAwardItemNum; } set { _totalAwardItemNum = value; } }
    public int clickedNum { get { return _clickedNum; } set { _clickedNum = value; } }

    public int MyAwardNum { get { return _MyAwardNum; } set { _MyAwardNum = value; } }

    public AwardMsgUp awardMsgUp { get { return _awardMsgUp; } set { _awardMsgUp = value; } }

    public BeforeFragPanelInfo beforeFragPanelInfo { get { return _beforeFragPanelInfo; } set { _beforeFragPanelInfo = value; } }
    public AfterFragPanelInfo afterFragPanelInfo { get { return _afterFragPanelInfo; } set { _afterFragPanelInfo = value; } }

    public AdvertisementPanelInfo advertisementPanelInfo { get { return _advertisementPanelInfo; } set { _advertisementPanelInfo = value; } }


    public MainSceneProxy() : base(NAME)
    { 
    }


    //注册proxy
    public override void OnRegister()
    {
        // Every registration starts on the recently obtained list, whatever type was set before.
        _treasureBoxType = TreasureBoxType.GetRecently;
    }

    //移除proxy
    public override void OnRemove()
    {
    }

    /// <summary>
    /// The request wrappers return nothing, so any response handling happens outside these methods.
    /// </summary>
    internal void Request_meteorExpressionParams()
    {
        MeteorExpressionParams_ins.NetRequest_doRequest();
    }

    internal void Request_getCustCardsByNum(ReqGetRecentCardMaxCountData data)
    {
        GetCustCardsByNum_ins.NetRequest_doRequest(data);
    }

    internal void Request_getRecentCardList(ReqGetRecentCardsListData data)
    {
        GetRecentCardsList_ins.NetRequest_doRequest(data);
    }

    internal void Post_doOpenCardById(ReqDoOpenCardByIdData data)
    {
        DoOpenCardById_ins.NetRequest_doRequest(data);
    }

    internal void Request_getPrizeFragmentCountByCondtion(ReqGetPrizeFragmentCountByCondtionData data)
    {
        GetPrizeFragmentCountByCondtion_ins.NetRequest_doRequest(data);
    }

    internal void Request_getPrizeList(ReqGetPrizeListData data)
    {
        GetPrizeList_ins.NetRequest_doRequest(data);
    }

    internal void Request_getAccInfoById(ReqGetAccInfoByIdData data)
    {
        GetAccInfoById_ins.NetRequest_doRequest(data);
    }

    internal void Request_getExchangeRecord(ReqDoEcRecordData data)
    {
        GetExchangeRecord_ins.NetRequest_doRequest(data);
    }

    internal void Post_doUpdatePrizeInfo(ReqDoUpdatePrizeInfoData data)
    {
        DoUpdatePrizeInfo_ins.NetRequest_doRequest(data);
    }

    internal void Request_getRecentPrizeList(ReqGetRecentPrizeListData data)
    {
        GetRecentPrizeList_ins.NetRequest_doRequest(data);
    }

    internal void Request_getEcWay(ReqGetEcWayData data)
    {
        GetEcWay_ins.NetRequest_doRequest(data);
    }

    internal void Post_doLogoutRecord()
    {
        // Reports the app id plus the scene's screen-click and star-explode counters as they stand
        // at the moment of the call.
        ReqLoginoutData data = new ReqLoginoutData(GameConfig.AppID, MainSceneDataManager.instance.clickScreenTimes, MainSceneDataManager.instance.clickExplodeStarTimes);
        DoLoginoutRecord_ins.NetRequest_doRequest(data);
    }

    internal void Post_doLoginRecord()
    {
        // The login record sends the app id and connection way, with the last field left null.
        ReqLoginData data = new ReqLoginData(GameConfig.AppID, GameConfig.connectWay, null);
        DoLoginRecord_ins.NetRequest_doRequest(data);
    }

    internal void Request_getHasOpenedCards(ReqgetHasOpenedCardsData data)
    {
        GetHasOpenedCards_ins.NetRequest_doRequest(data);
    }

    internal void Request_doDeviceId(string deviceNo)
    {
        // Combines the given device number with the connection, OS and version settings from
        // GameConfig; the last field is null.
        ReqGetDeviceIdData data = new ReqGetDeviceIdData(deviceNo, GameConfig.connectWay, GameConfig.osType, GameConfig.version, null);
        GetDeviceId_ins.NetRequest_doRequest(data);
    }

    internal void Post_doReportPrize(ReqDoReportPrize data)
    {
        DoReportPrize_ins.NetRequest_doRequest(data);
    }

    internal void Post_doGetPrizeTag(ReqGetPrizeTagData data)
    {
        GetPrizeTag_ins.NetRequest_doRequest(data);
    }

    internal void Post_doSheareSuccessAward(ReqGetShareSuccessAwardDate data)
    {
        GetShareSuccessAward_ins.NetRequest_doRequest(data);
    }

    /// <summary>
    /// Builds the card list: first every recent card ID as a face-down CardInfo, then each opened
    /// card converted and marked face-up. Null cards and cards the converter cannot map are
    /// skipped. For recent IDs [5, 7] and one opened card, the result is 5 down, 7 down, then the
    /// opened card up. With both sources null, the list is empty.
    /// </summary>
    public ArrayList setParam(List<CardData> openedCards = null)
    {
        // The ArrayList holds CardInfo objects without a type, so callers must cast each item.
        ArrayList list = new ArrayList();
        if (MainSceneDataManager.instance.recentyCardIDs != null)
        {
            for (int i = 0; MainSceneDataManager.instance.recentyCardIDs != null && i < MainSceneDataManager.instance.recentyCardIDs.Count; i++)
            {
                int cardID = MainSceneDataManager.instance.recentyCardIDs[i];
                CardInfo info = new CardInfo();
                info.cardID = cardID;
                info.isTurnOver = false;
                list.Add(info);
            }
        }
        for (int i = 0; openedCards != null && i < openedCards.Count; i++)
        {
            CardData card = openedCards[i];
            if (card == null)
            {
                continue;
            }
            // Only the card id is handed to the converter, and a null result drops that card.
            CardInfo info = ProtocolConvertAssistant.instance.CardData2CardInfo(card.id);
            if (info == null)
            {
                continue;
            }
            info.isTurnOver = true;
            list.Add(info);
        }
        return list;
    }

    /// <summary>
    /// Converts each stored prize into a list item, skipping null prizes and failed conversions;
    /// returns an empty list when no prizes are stored.
    /// </summary>
    public ArrayList setMyAwardParam()
    {
        ArrayList list = new ArrayList();
        List<MyPrizeInfo> prizeInfos = MainSceneDataManager.instance.myPrizeInfos;
        if (prizeInfos != null)
        {
            foreach (MyPrizeInfo prizeInfo in prizeInfos)
            {
                if (prizeInfo == null)
                {
                    continue;
                }
                MyPrizeItemInfo itemInfo = ProtocolConvertAssistant.instance.MyPrizeInfo2MyPrizeItemInfo(prizeInfo);
                if (itemInfo != null)
                {
                    list.Add(itemInfo);
                }
            }
        }
        return list;
    }

    /// <summary>
    /// The explicit values 0–2 fix each panel type's integer, so any code that stores or compares
    /// these as ints depends on them staying the same.
    /// </summary>
    public enum TreasureBoxType
    {
        GetRecently = 0,
        MyAward = 1,
        AwardFrag = 2,
    }
}
