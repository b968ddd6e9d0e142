using UnityEngine;
using System.Security.Cryptography;
using Managers;

namespace Managers.ModuleData
{
    namespace JsonParserClass
    {
        /// <summary>
        /// 响应体
        /// </summary>
        public class ResDataNew
        {
            /// <summary>
            /// 响应头
            /// </summary>
            public ResEncryptDataHead head;
        }

        /// <summary>
        /// 加密响应头
        /// </summary>
        public class ResEncryptDataHead
        {
            /// <summary>
            /// Replies deriving from ResDataNew read code and msg inside "head", while ResData_json
            /// reads them at the top level.
            /// </summary>
            public string code;
            public string msg;
        }

        #region 获得奖品列表相关
        /// <summary>
        /// GetPrizeTag_json: 获取奖品标签（分类）
        /// </summary>
        public class GetPrizeTag_json : ResDataNew
        {
            //{
            //    "head": {
            //        "code": "0",
            //     "msg": "curr tag id is null ||| find tag fail || find tag record fail ||| find tag  ok ||| other fail "
            //    },
            //    "data": [
            //                {
            //                    "id": 1,
            //                    "tagValue": "1元礼品"
            //                }
            //            ]
            //}

            public PrizeTag[] data;
        }

        /// <summary>
        /// Each tag pairs an id with its display text. selectPrizeTag in MainSceneDataManager holds
        /// one of these ids.
        /// </summary>
        public class PrizeTag
        {
            public int id; /* 奖品标签id */
            public string tagValue; /* 奖品标签值 */
        }

        #endregion

        #region 打开卡牌 可参加抽奖卡牌列表 相关

        /// <summary>
        /// DoSharePrizeInfo_json: 分享卡牌后拆启卡牌接口
        /// </summary>
        public class DoSharePrizeInfo_json : ResDataNew
        {
            /// <summary>
            /// This reply uses the nested head form (ResDataNew). DoUpdatePrizeInfo_json below uses
            /// the flat one.
            /// </summary>
            public MyShareSuccessAward data;
        }

        /// <summary>
        /// 卡牌数据信息
        /// </summary>
        public class MyShareSuccessAward
        {
            public int fragmentNum; 
            public int fragmentBaseNum;
            public int id;
            public string name;
            public string picSrc;
            public int type;

            public int enterAccId; /* 用于分享后界面使用 */
            public int prizeId; /* 关联奖品ID */
            /// <summary>
            /// shareCount is the only field here that CardData lacks.
            /// </summary>
            public int shareCount; 
        }


        /// <summary>
        /// DoUpdatePrizeInfo_json: 兑换实体奖品
        /// </summary>
        public class DoUpdatePrizeInfo_json : ResData_json
        {
            //{
            //    "head": {
            //        "code": "0"
            //    },
            //    "data": {
            //        "prizeCode": "dfe9f9801af649f4b314a0a17d8242b6"
            //    }
            //}

            public ExchangeData data;


        }
        #endregion

    }
}
