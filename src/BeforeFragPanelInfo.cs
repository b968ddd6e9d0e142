/*
 * Holds the prize and fragment data requested for the points-exchange and redeemed-prize panels,
 * as public fields with no methods, so the code that fills a panel and the code that shows it read
 * and write them directly. Reference fields, including the three exchange arrays, stay null until
 * assigned, so a reader should check them before indexing.
 */
using UnityEngine;
using Managers.ModuleData;

/// <summary>
/// 积分兑换和已兑奖面板的的数据结构
/// 仅保存请求到的数据
/// </summary>
 public class BeforeFragPanelInfo
    {
        public string serialNumber;                     //奖品和兑奖测试面板流水线
        public string qrCode;                           //积分兑换面板下面用到的奖品编码
        public int prizeID;                             //奖品ID
        public string[] topShowTexUrl;                  //上面的LoopView中所有展示Item的URL
        public string fragName;                         //碎片名称
        /// <summary>
        /// userFragNum counts the fragments the user owns, fragNum counts those one exchange needs,
        /// and totalNum is the fragment total; the three are kept apart and not derived from one
        /// another.
        /// </summary>
        public int userFragNum;                         //我拥有奖品碎片的总数
        public int fragNum;								//积分兑换面板中使用的数据，兑换奖品的碎片数
        public int totalNum;                            //碎片总数
        public int price;                               //碎片的积分
        public int exchangeNum;                         //用户拥有奖品的数量
        /// <summary>
        /// Begin, end and current server times are stored as the strings received, so any
        /// comparison between them needs parsing first.
        /// </summary>
        public string beginTime;                        //请求到的开始时话
        public string endTime;                          //请求到的结束时间
        public string serverCurTime;                    //请求到的当前时话
        public string Desc;                             //奖品的描述
        public int prizePutOutNum;                      //已发奖数量
        public string[] recordNames;                    //中奖记录
        public string[] recordTimes;                    //中奖记录
        public string prizeCode;                        //奖品编码
        public string EnterpriseName;                   //企业名字，积分兑换面板
        public string phoneZoneNo;                      //企业电话的区号
        public string phoneNo;                          //企业电话，兑奖详情面板
        public string extendNo;                         //企业电话的分机号
        public string contactAddress;                   //联系地址，积分兑换面板
        public string webAddress;                       //企业官网，积分兑换
        public string email;                            //联系邮件，积分兑换
        public string openNum;                          //开放时间，积分兑换
        public string qq;                               //企业的QQ，兑奖详情面板
        public string weibo;                            //企业的微博，兑奖详情面板
        public string offLineShopAddress;               //线下商店地址，兑奖和已兑奖面板
        public string expressAddress;                   //邮寄地址，兑奖和已兑奖面板
        public string virtualGoodEmail;                 //虚拟商品赠送邮箱，兑奖私信面板中用到
        /// <summary>
        /// These three arrays use nested JsonParserClass types, one per redemption route: physical
        /// store, express delivery and virtual goods sent by email.
        /// </summary>
        public Managers.ModuleData.JsonParserClass.PhysicalStoreExchangeData[] physicalStoreExchange;   //线下商店兑奖需要的信息
        public Managers.ModuleData.JsonParserClass.ExpressExchangeData[] expressExchange;           //快递邮寄兑换需要的信息
        public Managers.ModuleData.JsonParserClass.VirtualExchangeData[] virtualExchange;           //虚拟物品发送到邮箱中
    }
