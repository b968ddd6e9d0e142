/*
 * Share panel. Each platform button records a channel code and calls ShareStart. ShareStart reads
 * the prize being viewed from MainSceneDataManager and passes its title, first detail image, QR
 * code link and text to NativeShareSDK. The SDK answers through shareCallback: on success it shows
 * the success panel and requests the share award with the app ID, prize ID and channel code, and
 * on failure it shows the failure panel. doSharePrizeInfoCallback then checks the award reply and
 * sends SHARE_NUMBER_MAX for code 1201.
 */
using UnityEngine;
using cb;
using PureMVC.Patterns;
using Game.Common.data;
using Managers.ModuleData;
using Managers.ModuleData.JsonParserClass;
using ZALMERIOEngine.Collections;
using Game.Common.tools;
using ZALMERIOEngine.Coroutine;
using Game.Module.TreasureBox;
using cn.sharesdk.unity3d;
using PureMVC.Interfaces;
using ZALMERIOEngine.Log;
using ZALMERIOEngine.Utilities;

public class SharePanel : PanelUI_Base {
    public UIButton Item_Friends;
    public UIButton Item_QQZone;
    public UIButton Item_weibo;
    public UIButton Item_WeChat;
    public UIButton Item_QQ;
    public UIButton Item_Tieba;
    public UIButton BG_back_btn;

    /// <summary>
    /// These numeric codes are sent to the server as the share channel in the award request; NONE
    /// is the value channelType has before any platform button is tapped.
    /// </summary>
    public enum ChannelType
    {
        NONE = 0,
        WEIXIN = 1, //微信好友       a
        PENGYOU = 2,//朋友圈          b
        QQ = 3,//QQ好友           1
        QZONE = 4,//QQ空间          c
        WEIBO = 5
    }
    public bool ShareWhetherOrNot = true;           // 防止分享嚣张狂点问题

    /// <summary>
    /// Refreshed on each ShareStart and read again in shareCallback, so the award request names the
    /// prize that was shared.
    /// </summary>
    public PrizeInfo prizeInfo;                            //带入的数据        


    /// <summary>
    /// Set by the platform handler just before ShareStart and cast to int in shareCallback for the
    /// award request.
    /// </summary>
    ChannelType channelType;

    /// <summary> /c override 
    /// 初始化
    /// </summary>
    protected override void _Init() {

        // Each handler added here is removed in _OnDestory; keep the two lists matching when
        // adding a button.
        UIEventListener.Get(Item_Friends.gameObject).onClick += onClickItem_Friends;

        UIEventListener.Get(Item_QQZone.gameObject).onClick += onClickItem_QQZone;

        UIEventListener.Get(Item_weibo.gameObject).onClick += onClickItem_weibo;

        UIEventListener.Get(Item_WeChat.gameObject).onClick += onClickItem_WeChat;

        UIEventListener.Get(Item_QQ.gameObject).onClick += onClickItem_QQ;

        UIEventListener.Get(Item_Tieba.gameObject).onClick += onClickItem_Tieba;

        UIEventListener.Get(BG_back_btn.gameObject).onClick += onClickBG_back_btn;
    }
    /// <summary>
	/// 销毁
	/// </summary>
    protected override void _OnDestory() {
        UIEventListener.Get(Item_Friends.gameObject).onClick -= onClickItem_Friends;

        UIEventListener.Get(Item_QQZone.gameObject).onClick -= onClickItem_QQZone;

        UIEventListener.Get(Item_weibo.gameObject).onClick -= onClickItem_weibo;

        UIEventListener.Get(Item_WeChat.gameObject).onClick -= onClickItem_WeChat;

        UIEventListener.Get(Item_QQ.gameObject).onClick -= onClickItem_QQ;

        UIEventListener.Get(Item_Tieba.gameObject).onClick -= onClickItem_Tieba;

        UIEventListener.Get(BG_back_btn.gameObject).onClick -= onClickBG_back_btn;
    }

    //分享
    public void ShareStart(PlatformType  _platformType)
    {
        // The failure popup is shown by shareCallback when a share fails, not on every tap.
        // While false, further taps are ignored until the share callback or the missing-data path
        // resets it.
        if (ShareWhetherOrNot)                                               // 防止分享嚣张狂点问题
        {
            ShareWhetherOrNot = false;

            // Read fresh on every share from the prize currently looked up; with no lookup this is
            // null.
            prizeInfo = MainSceneDataManager.instance.curLookupPrizeData != null ?
                       MainSceneDataManager.instance.curLookupPrizeData.prizeInfo : null;

            if (prizeInfo == null)                  // 此处数据暂时无法获取 返回
            {
                // Reset before returning, because no SDK callback will arrive to re-enable
                // sharing.
                ShareWhetherOrNot = true;
                return;
            }



            // Shares the title, the first detail image URL and the QR code URL, with text that
            // ends in the title; the SDK reports the outcome through shareCallback.
            NativeShareSDK.getInstance.sharePlatform(_platformType, prizeInfo.title, prizeInfo.detailImgUrlList[0], prizeInfo.qrCodeUrl,
                "我刚刚在[星宝]获得了" + prizeInfo.title, shareCallback);
            
        }
    }


    /// <summary>
    /// Each platform handler stores its channel code before ShareStart so shareCallback can send it
    /// with the award request.
    /// </summary>
    public void onClickItem_Friends(GameObject go) {
        Logger.Log("分享微信朋友圈");
        channelType = ChannelType.PENGYOU;
        ShareStart(PlatformType.WeChatMoments);
    }

    public void onClickItem_QQZone(GameObject go) {
        Logger.Log("分享QQ空间");
        channelType = ChannelType.QZONE;
        ShareStart(PlatformType.QZone);
    }

    public void onClickItem_weibo(GameObject go) {
        Logger.Log("分享微博");
        channelType = ChannelType.WEIBO;
        ShareStart(PlatformType.SinaWeibo);
    }

    public void onClickItem_WeChat(GameObject go) {
        Logger.Log("分享微信好友");
        channelType = ChannelType.WEIXIN;
        ShareStart(PlatformType.WeChat);
    }

    public void onClickItem_QQ(GameObject go) {
        Logger.Log("分享QQ");
        channelType = ChannelType.QQ;
        ShareStart(PlatformType.QQ);
    }

    public void onClickItem_Tieba(GameObject go) {
        Logger.Log("分享百度贴吧_这个没有");
    }
    public void onClickBG_back_btn(GameObject go) {
        // selfKeyName goes with the hide notification as its body.
        Facade.Instance.SendNotification("HIDE__SHARE_PANEL", selfKeyName);
    }

    public void shareCallback(NativeShareSDK.ShareStatus status)
    {
        // Sharing is re-enabled first, on success and failure alike.
        ShareWhetherOrNot = true;
        if (status == NativeShareSDK.ShareStatus.SUCCESS)
        {
            ///*****************  领取分享宝箱数据 start   **************/

            Facade.Instance.SendNotification("SHOW_SHARE_SUCCESSFUL_PANEL");

            Logger.Log(GameConfig.AppID + "  带进去的数据  " + prizeInfo.prizeID + "  带进去的数据  " + (int)channelType);
            // The award request carries the app ID, the prize ID and the channel code, with
            // doSharePrizeInfoCallback as its callback.
            Facade.Instance.SendNotification(MainSceneCommand.NAME,
                  new Game.Common.tools.WWWTool.ReqGetShareSuccessAwardDate(GameConfig.AppID, prizeInfo.prizeID, (int)channelType, doSharePrizeInfoCallback),
                  "ReqGetShareSuccessAwardDate");

            /*****************  领取分享宝箱数据  end    **************/
        }
        else
        {
            Facade.Instance.SendNotification("SHOW_SHARE_FAILURE_PANEL");
        }
    }

    public void doSharePrizeInfoCallback(object data)
    {
        // Reads the reply stored in MainSceneDataManager, not the data argument; only code 1201
        // sends a notification, and any other code does nothing here.
        if (MainSceneDataManager.instance.sharePrizeInfo_json.head.code == "1201")
            Facade.Instance.SendNotification("SHARE_NUMBER_MAX");
    }
    public void CloseSelf()
    {
        call_back_closeSelf(selfKeyName);
    }
}
