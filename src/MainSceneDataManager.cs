using UnityEngine;
using System.Collections.Generic;
using Managers.ModuleData.JsonParserClass;

/// <summary>
/// MainSceneDataManager 主场景 数据管理
/// </summary>
public class MainSceneDataManager
{
    #region 接口路径
    /// <summary>
    /// Put between the host and every path below. Each path must start with "/".
    /// </summary>
    public const string url_pre = "/starbaby-superer";

    /// <summary>
    /// url_meteorExpressionParams: 流星表情动态调整参数
    /// </summary>
    public const string url_meteorExpressionParams = "/controlConfig/app/getConfigInfo";

    /// <summary>
    /// url_getCustCardsByNum: 获取推荐卡碎片
    /// </summary>
    public const string url_getCustCardsByNum = "/customerCard/app/getCustCardsByNum";

    /// <summary>
    /// url_getRecentCardsList: 获取最近获取的卡牌
    /// </summary>
    public const string url_getRecentCardsList = "/customerCard/app/getRecentCardsList";

    /// <summary>
    /// url_getHasOpenedCards: 获取已开启的卡牌
    /// </summary>
    public const string url_getHasOpenedCards = "/customerCard/app/getHasOpenedCards";

    /// <summary>
    /// url_doOpenCardById: 打开卡牌
    /// </summary>
    public const string url_doOpenCardById = "/customerCard/app/doOpenCardById";

    /// <summary>
    /// url_getPrizeList: 获取最近奖池信息
    /// </summary>
    public const string url_getPrizeList = "/prize/app/getPrizeInfoById";

    /// <summary>
    /// url_getPrizeFragmentCountByCondtion: 查找用户前提下会对应某奖品的碎片数
    /// </summary>
    public const string url_getPrizeFragmentCountByCondtion = "/customerCard/app/getPrizeFragmentCountByCondtion";

    /// <summary>
    /// url_doPrizeFragmentExchange: 奖品碎片兑换
    /// </summary>
    public const string url_doPrizeFragmentExchange = "/prizeExchange/app/doPrizeFragmentExchange";

    /// <summary>
    /// url_doEcRecord: 获取兑换记录
    /// </summary>
    public const string url_doEcRecord = "/prizeExchange/app/getEcRecord";

    /// <summary>
    /// url_getAccInfoById: 获取企业账户信息
    /// </summary>
    public const string url_getAccInfoById = "/entAccount/app/getAccInfoById";

    /// <summary>
    /// url_doUpdatePrizeInfo: 兑换实体奖品
    /// </summary>
    public const string url_doUpdatePrizeInfo = "/prizeExchange/app/doUpdatePrizeInfo";

    /// <summary>
    /// url_getRecentPrizeList: 获取最近兑换的奖品
    /// </summary>
    public const string url_getRecentPrizeList = "/prizeExchange/app/getRecentPrizeList";

    /// <summary>
    /// url_getEcWay: 获取商家自己定义的兑换方式
    /// </summary>
    public const string url_getEcWay = "/prizeExchange/app/getEcWay";

    /// <summary>
    /// url_doLogoutRecord: 登出记录
    /// </summary>
    public const string url_doLogoutRecord = "/accountlog/app/doLogoutRecord";

    /// <summary>
    /// url_doLoginRecord: 登录记录
    /// </summary>
    public const string url_doLoginRecord = "/accountlog/app/doLoginRecord";

    /// <summary>
    /// url_doDeviceId: 获取最新设备ID
    /// </summary>
    public const string url_doDeviceId = "/customerDevice/app/getDeviceId";

    /// <summary>
    /// url_reportPrize: 上传使用奖品的真实数据，comment是json格式数据
    /// </summary>
    public const string url_reportPrize = "/report/app/reportPrize";

    /// <summary>
    /// url_getPrizeTag: 获取奖品标签
    /// </summary>
    public const string url_getPrizeTag = "/app/getPrizeTag";


    /// <summary>
    /// url_getShareSuccessAward: 分享后打开奖品的接口
    /// </summary>
    public const string url_getShareSuccessAward = "/customerCard/app/doSharePrizeInfo";

    /// <summary>
    /// 拼接完整的请求地址
    /// </summary>
    /// <param name="urlPath"></param>
    /// <returns></returns>
    public string getFormalURL(string urlPath)
    {
        string _url;
        if (GameConfig.netType == GameConfig.NetType.TEST_NET)
        {
            _url = @"http://" + GameConfig.IP + ":" + GameConfig.PORT;
        }
        else if (GameConfig.netType == GameConfig.NetType.TEST_SAFE_NET)
        {
            _url = "https://" + GameConfig.IP;
        }
        else
        {
            _url = "https://" + GameConfig.IP;
        }
        _url += url_pre + urlPath;
        return _url;
    }
    #endregion

    #region 单例模式
    private static MainSceneDataManager _instance = new MainSceneDataManager();
    public static MainSceneDataManager instance
    {
        get
        {
            return _instance;
        }
    }
    #endregion
    /// <summary>
    /// 星球的飞行速度、出现频率等参数调整
    /// </summary>
    public float meteorSpeedRate;
    public float meteorFrequencyRate;

    /// <summary>
    /// 几个数据接口获得的数据
    /// </summary>
    public List<int> recentyCardIDs = new List<int>();

    public List<CardData> recentyOpenCards = new List<CardData>();

    /// <summary>
    /// 点击界面的次数计算
    /// </summary>
    public int clickScreenTimes = 0;

    /// <summary>
    /// 爆炸星星次数统计
    /// </summary>
    public int clickExplodeStarTimes = 0;

    /// <summary>
    /// 星宝划出界面的时间（单位:秒）
    /// </summary>
    public int starBabyZaiXingIntervalTime;

    public PrizeData curLookupPrizeData = new PrizeData();

    /// <summary>
    /// 请求回来的我的奖品信息数据集
    /// </summary>
    public List<MyPrizeInfo> myPrizeInfos = new List<MyPrizeInfo>();

    /// <summary>
    /// 选中的标签
    /// </summary>
    public int selectPrizeTag = 0;

    /// <summary>
    /// 请求回来的标签数据集
    /// </summary>
    public List<PrizeTag> prizeTag = new List<PrizeTag>();

    /// <summary>
    /// 分享成功时获取的数据
    /// </summary>
    public DoSharePrizeInfo_json sharePrizeInfo_json = new DoSharePrizeInfo_json();

    /// <summary>
    /// 某id来获取我储存兑换码,
    /// </summary>
    /// <param name="prizeID"></param>
    /// <returns></returns>
    public MyPrizeInfo getMyPrizeCodebyItemInfo(int prizeID)
    {
        // Returns null both for an empty list and for no match, so callers must check for null.
        if (myPrizeInfos == null || myPrizeInfos.Count == 0)
        {
            return null;
        }
        // If several entries share a prizeId, only the first is returned.
        MyPrizeInfo _code = myPrizeInfos.Find(data => data.prizeId == prizeID);
        if (_code == null)
        {
            return null;
        }
        return _code;
    }

    /// <summary>
    /// 从已开启的卡牌列表中去除
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool removeCardDataById(int id)
    {
        if (recentyOpenCards == null || recentyOpenCards.Count == 0)
        {
            return false;
        }
        // Removes only the first card with this id. Returns false if there is none.
        CardData card = recentyOpenCards.Find(data => data.id == id);
        if (card != null)
        {
            return recentyOpenCards.Remove(card);
        }
        return false;
    }
}
