/*
 * Request payload classes: each holds the values for one server call in public fields and inherits
 * from ReqData an optional callback that takes the reply as an untyped object. Callers fill a
 * payload through its constructor, which copies the arguments into fields. Fields a constructor
 * does not set keep their defaults: 0 for ints and null for strings and callbacks.
 * VersionUpdateData is the exception: it does not derive from ReqData, and it carries update
 * details plus a parameterless cancel action instead of a reply callback.
 */
using System;

namespace Game.Common.tools.WWWTool
{
    /// <summary>
    /// Base type whose only state is the reply callback. It stays null unless a constructor
    /// receives one.
    /// </summary>
    public class ReqData
    {
        /// <summary>
        /// Receives the response as a plain object. Subclass constructors that run the
        /// parameterless base constructor leave it null.
        /// </summary>
        public Action<object> callback;

        public ReqData()
        {
        }

        public ReqData(Action<object> callback)
        {
            this.callback = callback;
        }
    }

    public class ReqLoginData : ReqData
    {
        public int loginCustomerId;
        public int connectWay;

        /// <summary>
        /// The appID argument is stored in loginCustomerId, so that field holds whatever id the
        /// caller passes as appID.
        /// </summary>
        public ReqLoginData(int appID, int connectWay, Action<object> action = null) : base(action)
        {
            loginCustomerId = appID;
            this.connectWay = connectWay;
        }
    }

    public class ReqLoginoutData : ReqData
    {
        public int loginCustomerId;
        public int clickScreanTimes;
        public int clickStarTimes;

        /// <summary>
        /// This constructor takes no callback and implicitly runs the parameterless base
        /// constructor, so callback stays null for this payload.
        /// </summary>
        public ReqLoginoutData(int appID, int clickScreenTimes, int clickStarTimes)
        {
            loginCustomerId = appID;
            // The parameter is spelled clickScreenTimes, but the field is clickScreanTimes, and
            // only the field's spelling exists on the object.
            clickScreanTimes = clickScreenTimes;
            this.clickStarTimes = clickStarTimes;
        }
    }

    /// <summary>
    /// Declares no fields of its own, so the payload consists only of the optional callback.
    /// </summary>
    public class ReqGetPrizeTagData : ReqData
    {
        public ReqGetPrizeTagData(Action<object> action = null) : base(action)
        {
        }
    }

    public class ReqGetRecentCardMaxCountData : ReqData
    {
        public int appId;
        public int num;

        public ReqGetRecentCardMaxCountData(int appID, int num, Action<object> action = null) : base(action)
        {
            appId = appID;
            this.num = num;
        }
    }

    public class ReqGetDeviceIdData : ReqData
    {
        public string deviceNo;
        public int connectWay;
        public int osType;
        public string version;

        public ReqGetDeviceIdData(string deviceNo, int connectWay, int osType, string version, Action<object> action = null) : base(action)
        {
            this.deviceNo = deviceNo;
            this.connectWay = connectWay;
            this.osType = osType;
            this.version = version;
        }
    }

    /// <summary>
    /// Has no constructor, so appID and num start at 0 and callback at null unless set afterwards.
    /// It differs from ReqgetHasOpenedCardsData below in type-name casing, field casing (appID vs
    /// appId) and by having no constructor.
    /// </summary>
    public class ReqGetHasOpenedCardsData : ReqData
    {
        public int appID;
        public int num;
    }

    public class ReqGetRecentCardsListData : ReqData
    {
        public int appId;
        public int num;

        /// <summary>
        /// The constructor never sets num, so it stays 0 unless assigned later. The callback is
        /// assigned by the base constructor and then again here with the same value.
        /// </summary>
        public ReqGetRecentCardsListData(int appID, Action<object> action) : base(action)
        {
            appId = appID;
            callback = action;
        }
    }

    public class ReqDoOpenCardByIdData : ReqData
    {
        public int id;
        public int appId;
        public int tagId;

        public ReqDoOpenCardByIdData(int cardID, int appID, int tagID, Action<object> action = null) : base(action)
        {
            id = cardID;
            appId = appID;
            tagId = tagID;
        }
    }

    public class ReqGetPrizeFragmentCountByCondtionData : ReqData
    {
        public int appId;
        public int prizeId;

        public ReqGetPrizeFragmentCountByCondtionData(int appID, int prizeID, Action<object> action) : base(action)
        {
            appId = appID;
            prizeId = prizeID;
        }
    }

    public class ReqGetPrizeListData : ReqData
    {
        public int prizeId;

        public ReqGetPrizeListData(int prizeID, Action<object> action) : base(action)
        {
            prizeId = prizeID;
        }
    }

    public class ReqDoEcRecordData : ReqData
    {
        public int prizeId;
        public int appID;

        public ReqDoEcRecordData(int prizeID, int appID, Action<object> action = null) : base(action)
        {
            prizeId = prizeID;
            this.appID = appID;
        }
    }

    public class ReqGetAccInfoByIdData : ReqData
    {
        public int enterAccId;

        public ReqGetAccInfoByIdData(int enterAccID, Action<object> action = null) : base(action)
        {
            enterAccId = enterAccID;
        }
    }

    public class ReqDoPrizeFragmentExchangeData : ReqData
    {
        public int appID;
        public int prizeID;

        public ReqDoPrizeFragmentExchangeData(int appID, int prizeID, Action<object> action = null) : base(action)
        {
            this.appID = appID;
            this.prizeID = prizeID;
        }
    }

    public class ReqDoUpdatePrizeInfoData : ReqData
    {
        public string contact;
        public string mobile;
        public string address;
        public string email;
        public int prizeId;
        public string prizeCode;
        public int customerId;

        /// <summary>
        /// Only the callback is set here. The caller must fill contact, mobile, address, email,
        /// prizeId, prizeCode and customerId afterwards, or they stay null or 0.
        /// </summary>
        public ReqDoUpdatePrizeInfoData(Action<object> action = null) : base(action)
        {
        }
    }

    public class ReqGetRecentPrizeListData : ReqData
    {
        public int appId;
        public int num;

        public ReqGetRecentPrizeListData(int appID, int num, Action<object> action) : base(action)
        {
            appId = appID;
            this.num = num;
        }
    }

    public class ReqGetEcWayData : ReqData
    {
        public int enterAccId;
        public int prizeId;

        public ReqGetEcWayData(int enterAccID, int prizeId, Action<object> action) : base(action)
        {
            enterAccId = enterAccID;
            this.prizeId = prizeId;
        }
    }

    public class ReqgetHasOpenedCardsData : ReqData
    {
        public int appId;
        public int num;

        /// <summary>
        /// Here num is set to 0 explicitly, which matches the int default.
        /// </summary>
        public ReqgetHasOpenedCardsData(int appID, Action<object> action = null) : base(action)
        {
            appId = appID;
            num = 0;
        }
    }

    public class ReqDoReportPrize : ReqData
    {
        public int prizeId;
        public int loginCustomerId;

        /// <summary>
        /// prizeID goes to prizeId, and appID goes to loginCustomerId, the same mapping
        /// ReqLoginData uses.
        /// </summary>
        public ReqDoReportPrize(int prizeID, int appID, Action<object> action = null) : base(action)
        {
            prizeId = prizeID;
            loginCustomerId = appID;
        }
    }

    /// <summary>
    /// Stands outside the ReqData hierarchy. Its cancelAction takes no argument and receives no
    /// reply object. The meaning of the updateFlag values is not defined here.
    /// </summary>
    public class VersionUpdateData
    {
        public int updateFlag;
        public string downloadUrl;
        public string updateContent;
        public Action cancelAction;

        public VersionUpdateData(int updateFlag, string downloadUrl, string updateContent, Action cancelAction)
        {
            this.updateFlag = updateFlag;
            this.downloadUrl = downloadUrl;
            this.updateContent = updateContent;
            this.cancelAction = cancelAction;
        }
    }

    public class ReqGetShareSuccessAwardDate : ReqData
    {
        public int appId;
        public int sharePrizeId;
        public int shareChannel;

        /// <summary>
        /// Each of the three int arguments is copied into the field of the same name, and the
        /// optional callback goes to the base.
        /// </summary>
        public ReqGetShareSuccessAwardDate(int appID, int sharePrizeId, int shareChannel, Action<object> action = null) : base(action)
        {
            appId = appID;
            this.sharePrizeId = sharePrizeId;
            this.shareChannel = shareChannel;
        }
    }
}
