/*
 * Turns network and cached data into the info objects the UI panels use, and loads remote images
 * into textures through an on-disk cache. The converters read MainSceneDataManager state that the
 * request classes fill in. Card lookups use recentyOpenCards. The prize panels use
 * curLookupPrizeData, whose accInfo, ecWayInfo and exchangeRecordInfos parts are written by
 * separate requests. Image loading checks the cache folder first, then starts a network or a local
 * coroutine; both show a failure texture when the load errors. One shared instance is exposed
 * through a static property.
 */
using System;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using Assets.Scripts.UI.ComponentData;
using Game.Common.tools;
using WWWTool = Game.Common.tools.WWWTool;
using Managers.ModuleData.JsonParserClass;
using UnityEngine;

namespace Assets.Scripts.Net.Protocol
{
    public class ProtocolConvertAssistant
    {
        private static ProtocolConvertAssistant _instance;
        /// <summary>
        /// The static constructor creates this instance once, so it is non-null before any member
        /// of the class is first used; the public constructor still allows extra, separate
        /// instances.
        /// </summary>
        public static ProtocolConvertAssistant instance
        {
            get { return _instance; }
        }

        static ProtocolConvertAssistant()
        {
            _instance = new ProtocolConvertAssistant();
        }

        public ProtocolConvertAssistant()
        {
            
        }

        //---------------------转换---------------------
        /// <summary>
        /// 通过卡牌ID从MainSceneDataManager中查找中卡牌数据，转换成CardInfo
        /// </summary>
        /// <param name="cardID">卡牌ID</param>
        /// <returns></returns>
        public CardInfo CardData2CardInfo(int cardID)
        {
            // Find returns the first card whose id matches, or null when none does. DoOpenCardById
            // appends each opened card to this list, so an id it never stored yields null.
            CardData cardData = MainSceneDataManager.instance.recentyOpenCards.Find(data => data.id == cardID);
            if (null == cardData) return null;
            // fragNum is clamped to at least 1: a fragmentNum of 0 or -2 becomes 1, while 3 stays
            // 3. isFragment needs both a base count above 1 and type 1, so a type-1 card with
            // fragmentBaseNum 1, or a card of any other type, is shown whole.
            CardInfo cardInfo = new CardInfo
            {
                Desc = cardData.name,
                fragNum = cardData.fragmentNum <= 0 ? 1 : cardData.fragmentNum,
                totalNum = cardData.fragmentBaseNum,
                //碎片为1时显示完整卡牌 卡没碎片时显示完整卡牌
                isFragment = cardData.fragmentBaseNum > 1 && cardData.type == 1,
                cardID = cardID,
                prizeID = cardData.prizeId,
                type = cardData.type,
                enterAccID = cardData.enterAccId,
                showImgUrl = cardData.picSrc
            };
            return cardInfo;
        }
        /// <summary>
        /// 通过MainSceneDataManager中的奖品数据转BeforeFragPanelInfo
        /// </summary>
        /// <returns></returns>
        public BeforeFragPanelInfo PrizeInfo2BeforePanelInfo()
        {
            // Returns null only when no prize is being looked up. Each of the four sections below
            // is copied only if present, so a missing part leaves its panel fields at their
            // defaults instead of failing the conversion.
            PrizeData prizeData = MainSceneDataManager.instance.curLookupPrizeData;
            if (null == prizeData) return null;
            BeforeFragPanelInfo resPanelInfo = new BeforeFragPanelInfo();
            PrizeInfo prizeInfo = prizeData.prizeInfo;
            //奖品信息
            if (null != prizeInfo)
            {
                resPanelInfo.serialNumber = prizeInfo.serialNumber;
                resPanelInfo.qrCode = prizeInfo.qrCode;
                resPanelInfo.topShowTexUrl = prizeInfo.detailImgUrlList;
                resPanelInfo.prizeID = prizeInfo.prizeID;
                resPanelInfo.fragName = prizeInfo.title;
                resPanelInfo.userFragNum = prizeInfo.userObtainFragments;
                resPanelInfo.fragNum = prizeInfo.obtainFragments;
                resPanelInfo.totalNum = prizeInfo.prizeFragments;
                resPanelInfo.price = prizeInfo.prizeValue;
                resPanelInfo.exchangeNum = prizeInfo.obtainPrizeAmount;
                resPanelInfo.beginTime = prizeInfo.publishTime;
                resPanelInfo.endTime = prizeInfo.expireTime;
                resPanelInfo.serverCurTime = prizeInfo.serverTime;
                resPanelInfo.Desc = prizeInfo.description;
                // The total issued counts fragments and whole prizes together: obtainFragments 12
                // plus obtainPrizeAmount 3 gives 15.
                resPanelInfo.prizePutOutNum = prizeInfo.obtainFragments + prizeInfo.obtainPrizeAmount;
            }
            //奖品记录信息
            ExchangeRecordInfo[] recordInfoList = prizeData.exchangeRecordInfos;
            // GetExchangeRecord stores its reply in exchangeRecordInfos. When that is null, the
            // two record arrays are not allocated here.
            if (null != recordInfoList)
            {
                int length = recordInfoList.Length;
                resPanelInfo.recordNames = new string[length];
                resPanelInfo.recordTimes = new string[length];
                // The arrays match the source length and keep indexes aligned. A null entry is
                // skipped and leaves null at its position in both arrays, so three records with a
                // null middle one give a null second name and time.
                for (int i = 0; i < length; ++ i)
                {
                    ExchangeRecordInfo recordInfo = recordInfoList[i];
                    if (null == recordInfo) continue;
                    resPanelInfo.recordNames[i] = recordInfo.contact;
                    resPanelInfo.recordTimes[i] = recordInfo.exchangeTime;
                }
            }
            //供应商信息
            AccInfo accInfo = prizeData.accInfo;
            // Supplier details come from GetAccInfoById, which stores its reply in accInfo.
            if (null != accInfo)
            {
                resPanelInfo.EnterpriseName = accInfo.enterpriseName;
                resPanelInfo.phoneZoneNo = accInfo.phoneZoneNo;
                resPanelInfo.phoneNo = accInfo.phoneNo;
                resPanelInfo.extendNo = accInfo.extendNo;
                resPanelInfo.contactAddress = accInfo.address;
                resPanelInfo.webAddress = accInfo.website;
                resPanelInfo.email = accInfo.email;
                resPanelInfo.openNum = accInfo.wechatPublicNumber;
                resPanelInfo.qq = accInfo.qqNo;
                resPanelInfo.weibo = accInfo.microblog;
            }
            //兑换方式
            EcWayInfo ecWayInfo = prizeData.ecWayInfo;
            // Exchange options come from GetEcWay, which stores its reply in ecWayInfo.
            if (null != ecWayInfo)
            {
                resPanelInfo.physicalStoreExchange = ecWayInfo.PhysicalStoreExchange;
                resPanelInfo.expressExchange = ecWayInfo.ExpressExchange;
                resPanelInfo.virtualExchange = ecWayInfo.VirtualExchange;
            }

            return resPanelInfo;
        }

        /// <summary>
        /// 从MainSceneDataManager中的奖品数据转AdvertisementPanelInfo
        /// </summary>
        /// <returns></returns>
        public AdvertisementPanelInfo PrizeInfo2AdvertisementPanelInfo()
        {
            PrizeData prizeData = MainSceneDataManager.instance.curLookupPrizeData;
            // Unlike the fragment panel, this conversion needs both prizeInfo and accInfo. It
            // returns null if either is missing, which discards the fields already copied.
            if (null == prizeData) return null;
            AdvertisementPanelInfo resPanelInfo = new AdvertisementPanelInfo();
            //奖品信息
            PrizeInfo prizeInfo = prizeData.prizeInfo;
            if (null == prizeInfo) return null;
            resPanelInfo.topShowTexUrl = prizeInfo.detailImgUrlList;
            resPanelInfo.codeLabel = prizeInfo.serialNumber;
            resPanelInfo.twoDimensionTexUrl = prizeInfo.qrCode;
            resPanelInfo.goodsName = prizeInfo.title;
            resPanelInfo.goodsPrice = prizeInfo.prizeValue;
            resPanelInfo.goodsDetails = prizeInfo.description;
            resPanelInfo.goodsID = prizeInfo.prizeID;
            //供应商信息
            AccInfo accInfo = prizeData.accInfo;
            if (null == accInfo) return null;
            resPanelInfo.enterpriseName = accInfo.enterpriseName;
            resPanelInfo.phoneZoneNo = accInfo.phoneZoneNo;
            resPanelInfo.phoneNo = accInfo.phoneNo;
            resPanelInfo.extendNo = accInfo.extendNo;
            resPanelInfo.address = accInfo.address;
            resPanelInfo.webAddress = accInfo.website;
            resPanelInfo.email = accInfo.email;
            resPanelInfo.weiXinNum = accInfo.wechatPublicNumber;
            resPanelInfo.qqNum = accInfo.qqNo;
            resPanelInfo.blog = accInfo.microblog;
            // The provider label reuses the enterprise name, so both fields show the same text.
            resPanelInfo.goodsProvider = accInfo.enterpriseName;
            return resPanelInfo;
        }


        /// <summary>
        /// Copies the five fields the award message needs from the same request type that
        /// DoUpdatePrizeInfo posts; a null input yields null.
        /// </summary>
        public AwardMsgUp ReqDoUpdatePrizeInfoData2AwardMsgUp(WWWTool.ReqDoUpdatePrizeInfoData data)
        {
            if (null == data)
                return null;
            AwardMsgUp resData = new AwardMsgUp
            {
                contact = data.contact,
                mobile = data.mobile,
                address = data.address,
                prizeId = data.prizeId,
                prizeCode = data.prizeCode
            };
            return resData;
        }

        /// <summary>
        /// Maps a prize record to its list-item form, taking prizeName from name and imgPrizeUrl
        /// from picSrc; a null input yields null.
        /// </summary>
        public MyPrizeItemInfo MyPrizeInfo2MyPrizeItemInfo(MyPrizeInfo myPrizeInfo)
        {
            if (null == myPrizeInfo)
                return null;
            MyPrizeItemInfo resData = new MyPrizeItemInfo
            {
                prizeId = myPrizeInfo.prizeId,
                prizeName = myPrizeInfo.name,
                prizeCode = myPrizeInfo.prizeCode,
                imgPrizeUrl = myPrizeInfo.picSrc,
                enterAccID = myPrizeInfo.enterAccId
            };
            return resData;

        } 

        //---------------------图片工具---------------------
        public void LoadImgFormSrc(string imgUrl, UITexture img)
        {
            // An empty URL or a null texture target does nothing at all, so the target gets no
            // fallback image in that case.
            if (!string.IsNullOrEmpty(imgUrl) && null != img)
            {
                // The cache file name is the text after the last '/': a URL ending in /img/a.png
                // gives a.png. With no '/', LastIndexOf returns -1 and the whole URL is used. The
                // cache is keyed only by this name, so URLs ending in the same name map to the
                // same file.
                int anchor = imgUrl.LastIndexOf('/');
                string imgName = imgUrl.Substring(anchor + 1);
                string savePath = Path.Combine(Application.temporaryCachePath + "/Asset/Image", imgName);
                FileInfo myFile = new FileInfo(savePath);
                // Creates the cache folder on first use so the later write in WWW_loadImage_net
                // has a directory to go into.
                if (!myFile.Directory.Exists)
                {
                    myFile.Directory.Create();
                }
                // A cached file skips the network; only a cache miss downloads and saves.
                if (!myFile.Exists)
                {
                    new Task_coroutine(WWW_loadImage_net(imgUrl, savePath, img), true);
                }
                else
                {
                    new Task_coroutine(WWW_loadImage_local(savePath, img), true);
                }
            }
        }

        /// <summary>
        /// Downloads the image, shows it, and saves the raw bytes under savePath so later calls
        /// take the local branch. The bytes are written only while img is non-null, so a download
        /// that finishes after the texture target is destroyed is not cached.
        /// </summary>
        IEnumerator WWW_loadImage_net(string loadPath, string savePath, UITexture img)
        {
            using (WWW www = new WWW(loadPath))
            {
                yield return www;
                // On any load error the failure picture from Resources is shown instead, and
                // nothing is written to the cache.
                if (www.error != null)
                {
                    if (null != img)
                        img.mainTexture = Resources.Load(ResConfig.IMG_loadPicFail) as Texture2D;
                }
                else
                {
                    if (www.isDone && null != img)
                    {
                        img.mainTexture = www.texture;                       
                        File.WriteAllBytes(savePath,www.bytes);
                    }
                }
            }
        }
        /// <summary>
        /// Reads a cached image through a file URL. An unreadable file shows the failure picture
        /// but stays in the cache, so later calls read the same file again.
        /// </summary>
        IEnumerator WWW_loadImage_local(string loadPath, UITexture img) 
        {
            string filePath_www = string.Empty;
            filePath_www = "file:///" + loadPath;
            using (WWW www = new WWW(filePath_www))
            {
                yield return www;
                if (www.error != null)
                {
                    if (null != img)
                        img.mainTexture = Resources.Load(ResConfig.IMG_loadPicFail) as Texture2D;
                }
                else
                {
                    if (www.isDone && null != img)
                    {
                        img.mainTexture = www.texture;
                    }
                }
            }
        }
    }
}
