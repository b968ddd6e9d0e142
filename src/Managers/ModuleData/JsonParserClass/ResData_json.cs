using UnityEngine;

namespace Managers.ModuleData.JsonParserClass
{    
    /// <summary>
    /// 响应数据基类
    /// </summary>
    public class ResData_json
    {
        /// <summary>
        /// The JSON parser fills fields by name, so field names must match the reply keys exactly.
        /// </summary>
        public string code;
        public string msg;
    }

    /// <summary>
    /// 加密的响应数据
    /// </summary>
    public class ResEncryptData : ResData_json
    {
        /// <summary>
        /// Holds the still-encrypted payload as one string, which must be decrypted before it is
        /// parsed into a typed reply.
        /// </summary>
        public string data;
    }

    #region 卡牌相关
    /// <summary>
    /// GetCustCardsByNum_json: 获取推荐卡碎片
    /// </summary>
    class GetCustCardsByNum_json : ResData_json
    {
        //{
        //    "head": {
        //        "code": "0"
        //    },
        //    "data": [1001, 1002, 1003, 1004, 1005]
        //}
        public int[] data;
    }

    /// <summary>
    /// GetRecentCardsList_json: 获取最近获取的卡牌
    /// </summary>
    class GetRecentCardsList_json : ResData_json
    {
        //{
        //    "head": {
        //        "code": "0"
        //    },
     
        //     "data": [20017,20002,20020]
        //}
        public int[] data;           

    }

    /// <summary>
    /// GetHasOpenedCards_json: 获取已开启的卡牌
    /// </summary>
    public class GetHasOpenedCards_json : ResData_json
    {
        //{
        //  "head": {
        //    "code": "0"
        //  },
        //  "data": [{
        //    "fragmentBaseNum": 20000,
        //    "fragmentNum": 200,
        //    "id": 20000,
        //    "name": "二级棱镜",
        //    "picSrc": "card/card2.png",
        //    "prizeId": 7,
        //    "type": 1
        //  }]
        //}
        
        public CardData[] data;
    }

    /// <summary>
    /// 卡牌数据信息
    /// </summary>
    public class CardData
    {
        /// <summary>
        /// The sample reply has fragmentBaseNum 20000 and fragmentNum 200. These are two separate
        /// server values, not derived from each other here.
        /// </summary>
        public int fragmentBaseNum; /* 基础碎片数 */
        public int fragmentNum; /* 持有碎片数 */
        public int id; /* 卡牌ID */
        public string name; /* 卡牌名称 */
        public string picSrc; /* 卡牌图片src */
        public int prizeId; /* 关联奖品ID */
        public int type; /* 卡牌类型 */
        /// <summary>
        /// enterAccId is not in the sample reply. When the server leaves a key out, the parser
        /// leaves it at its default value.
        /// </summary>
        public int enterAccId; /* 用于分享后界面使用 */

    }

    /// <summary>
    /// DoOpenCardById_json: 打开卡牌
    /// </summary>
    public class DoOpenCardById_json : ResData_json
    {
        /// <summary>
        /// A single card here, unlike the array in GetHasOpenedCards_json.
        /// </summary>
        public CardData data;
    }

    /// <summary>
    /// GetPrizeFragmentCountByCondtion_json: 查找用户前提下会对应某奖品的碎片数
    /// </summary>
    public class GetPrizeFragmentCountByCondtion_json : ResData_json
    {
        //{
        //  "head": {
        //    "code": "0"
        //  },
        //  "data": {"fragmentNum":1}
        //}

        public PrizeFragmentCountByCondtionInfo data;
    }

    /// <summary>
    /// 碎片对应奖品上吧数目信息
    /// </summary>
    public class PrizeFragmentCountByCondtionInfo
    {
        /// <summary>
        /// The sample reply gives {"fragmentNum":1}. The key name must match this field.
        /// </summary>
        public int fragmentNum; /* 该奖品碎片数 */
    }
    #endregion

    #region 奖品兑换相关
    /// <summary>
    /// DoPrizeFragmentExchange_json: 奖品碎片兑换
    /// </summary>
    public class DoPrizeFragmentExchange_json : ResData_json
    {
        //{
        //    "head": {
        //        "code": "0"
        //    },
        //    "data": {
        //        "prizeCode": "fd8b733677df4bba9e594e47dc6c0de2"
        //    }
        //}

        public ExchangeData data;
    }

    /// <summary>
    /// 碎片兑换信息
    /// </summary>
    public class ExchangeData
    {
        /// <summary>
        /// The sample reply returns the exchange code as a 32-character hex string.
        /// </summary>
        public string prizeCode; /* 兑换码 */
    }
    #endregion
    #region 获得奖品信息相关
    /// <summary>
    /// GetPrizeList_json: 获取最近奖池信息
    /// </summary>
    public class GetPrizeList_json : ResData_json
    {
        /// <summary>
        /// The payload is a single PrizeInfo, not a list, despite the class name.
        /// </summary>
        public PrizeInfo data;
    }

    /// <summary>
    /// PrizeData 奖品信息
    /// </summary>
    public class PrizeData
    {
        /// <summary>
        /// These four parts come from separate requests and are gathered into one object for the
        /// prize currently being viewed.
        /// </summary>
        public PrizeInfo prizeInfo; /* 奖品信息 */
        public ExchangeRecordInfo[] exchangeRecordInfos; /* 兑换记录信息 */
        public AccInfo accInfo; /* 企业账号信息 */
        public EcWayInfo ecWayInfo; /* 兑换方式 */
    }        

    /// <summary>
    /// PrizeInfo 奖品详细信息
    /// </summary>
    public class PrizeInfo
    {
        public int prizeID; /* 唯一标识 */
        public int enterAccId; /* 用于分享后界面使用 */
        public string[] detailImgUrlList; /* 奖品图片地址集 */
        public string title; /* 标题 */
        /// <summary>
        /// The user's own fragment count. obtainFragments below is the total taken by everyone.
        /// </summary>
        public int userObtainFragments; /* 用户已获取碎片量 */
        public int obtainFragments; /* 已被获取的碎片量 */
        public int obtainPrizeAmount; /* 已产生的奖品数量 */
        public int prizeFragments; /* 该奖品所需碎片量 */
        public int prizeValue; /* 该奖品的设置数量 */
        /// <summary>
        /// The times are kept as the server's strings. serverTime lets them be compared against
        /// server time, not device time.
        /// </summary>
        public string publishTime; /* 发布时间 */
        public string expireTime; /* 过期时间 */
        public string serverTime; /* 当前时间 */
        public string description; /* 描述 */
        public string serialNumber; /* 兑换码 */
        public string qrCode; /* 二维码文本 */
        public string qrCodeUrl; /* 二维码图片地址 */
      }

    /// <summary>
    /// GetAccInfoById_json: 获取企业账户信息
    /// </summary>
    public class GetAccInfoById_json : ResData_json
    {
        public AccInfo data;
    }

    /// <summary>
    /// AccInfo 企业账号详细信息
    /// </summary>
    public class AccInfo
    {
        public string loginAccount; /* 登录名 */
        /// <summary>
        /// The parser fills this field like any other if the reply carries it.
        /// </summary>
        public string loginPassword; /* 登录密码 */
        public string enterpriseName;
        public string businessNumber; /*营业执照*/
        public string businessCountry; /*国家*/
        public string businessProvince; /*省份*/
        public string address; /*地址*/
        public string chief; /*企业联系人*/
        public string phoneZoneNo; /*电话区号*/
        public string phoneNo; /*座机号码*/
        public string extendNo; /*分机号，非必填*/
        public string email; /*邮箱*/
        public string website; /*官网地址，非必填*/
        public string wechatPublicNumber; /*微信公众号，非必填*/
        public string qqNo; /*qq号码，非必填*/
        public string microblog; /*微博地址，非必填*/
    }

    /// <summary>
    /// GetExchangeRecord_json: 获取兑换记录
    /// </summary>
    public class GetExchangeRecord_json : ResData_json
    {
        public ExchangeRecordInfo[] data;
    }

    /// <summary>
    /// ExchangeRecordInfo 兑换纪律
    /// </summary>
    public class ExchangeRecordInfo
    {
        public string contact; /* 联系人 */
        public string exchangeTime; /* 兑换时间 */
        public string prizeCode; /* 奖品兑换码 */

        public string mobile;  
        /* 联系电话*/

        public string address;   
        /* 如果是邮寄方式必须传值 */

        public string email; 
        /* 如果是邮箱方式必须回传 */
    }

    /// <summary>
    /// GetEcWay_json: 获取商家自己定义的兑换方式
    /// </summary>
    public class GetEcWay_json : ResData_json
    {
        public EcWayInfo data;
    }

    /// <summary>
    /// EcWayInfo 兑换方式信息集合
    /// </summary>
    public class EcWayInfo
    {
        /// <summary>
        /// Field names are capitalised to match the server keys. A kind of exchange may be absent,
        /// leaving its array null.
        /// </summary>
        public PhysicalStoreExchangeData[] PhysicalStoreExchange; 
        public ExpressExchangeData[] ExpressExchange; 
        public VirtualExchangeData[] VirtualExchange;  
    }

    /// <summary>
    /// PhysicalStoreExchangeData 实体店兑换信息
    /// </summary>
    public class PhysicalStoreExchangeData
    {
        public string address;  /* 企业地点 */
        public string phoneNo; /* 电话号码 */
      }

    /// <summary>
    /// ExpressExchangeData 邮寄兑换信息
    /// </summary>
    public class ExpressExchangeData
    {
        public string address; /* 企业地点 */
        public string phoneNo; /* 电话号码 */        
    }

    /// <summary>
    /// VirtualExchangeData 在线兑换信息
    /// </summary>
    public class VirtualExchangeData
    {
        public string email;  /* 邮箱 */
    }

    /// <summary>
    /// GetRecentPrizeList_json: 获取最近兑换的奖品
    /// </summary>
    public class GetRecentPrizeList_json : ResData_json
    {
        public MyPrizeInfo[] data;  
    }

    /// <summary>
    /// 我兑换到的奖品信息
    /// </summary>
    public class MyPrizeInfo
    {
        public int prizeId; /* 奖品ID */
        public string picSrc; /* 奖品图片地址 */
        public string name; /* 奖品名称 */
        public string prizeCode; /* 奖品兑换码*/
        public int enterAccId; /* 用于分享后界面使用 */
      
    }
    #endregion

    #region 获得配置信息相关
    /// <summary>
    /// GetConfigInfo_json: 获取动态配置
    /// </summary>
    public class GetConfigInfo_json : ResData_json
    {
        //{
        //    "head": {
        //        "code": "0"
        //    },
        //    "data": {
        //        "starFlySpeed": 7,
        //        "starFrequency": 7,
        //        "getStarTime":0
        //    }
        //}

        public Cl_data data;

        /// <summary>
        /// Nested type, so GetConfigInfo_json.Cl_data and GetDeviceId_json.Cl_data are distinct
        /// types.
        /// </summary>
        public class Cl_data
        {
            public int starFlySpeed;
            public int starFrequency;
            public int getStarTime; /* 获取星宝的时间 */
        }
    }
    #endregion

}

#region 用户登录记录上传和设备id上传
//{
//    "head": {
//        "code": "0"
//    },
//    "data": {
//        "id": 1,
//        "version": "1.0",
//        "downloadUrl":"https://ss0.bdstatic.com/5aV1bjqh_Q23odCf/static/superman/img/logo/bd_logo1_31bdc765.png",
//        "updateFlag":1,
//        "updateContent":"暂无更新内容"
//    }
//}
/// <summary>
/// GetDeviceId_json: 获取最新设备ID
/// </summary>
public class GetDeviceId_json : Managers.ModuleData.JsonParserClass.ResData_json
{
    public Cl_data data;

    public class Cl_data
    {
        public int id;
        public string version;
        public string downloadUrl;
        /// <summary>
        /// updateFlag is an int flag from the reply. The sample gives 1.
        /// </summary>
        public int updateFlag;
        public string updateContent;
    }
}

#endregion
