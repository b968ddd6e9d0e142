/*
 * Shows a single picture card, either an advertisement (card type 0) or a prize preview (card type
 * 1), and hands off to the matching detail panel. InitPanel stores the transfer data and sends a
 * notification. UpdatePanel reads both infos from MainSceneProxy and fills the image, name, price,
 * tag and description for the card type the transfer data names. For prize cards it keeps a
 * server-time counter that ticks once a second, and the Next button passes that time on to the
 * prize detail panel.
 */
using UnityEngine;
using Assets.Scripts.Managers.ModuleData;
using Assets.Scripts.Net.Protocol;

public class AdPictureShowPanel : PanelUI_Base {

    const string AdSpriteTag = "ad_tag";
    const string PrizeSpriteTag = "prize_tag";

    const string AdDescription = "谢谢参与";

    public MainSceneProxy proxy {
		get { return PureMVC.Patterns.Facade.Instance.RetrieveProxy (MainSceneProxy.NAME) as MainSceneProxy; }
	}

    public UIButton btnBack;
    public UIButton btnNext;
    public UITexture texture;
    public UILabel goodsName;  // 卡名
    public UILabel goodsPrice; // 卡价格
    public UILabel descriptionInfo; // 描述
    public UISprite typeTag; // 卡类型图标标示

    /// <summary>
    /// Copied from the transfer data in UpdatePanel. The update switch and the Next button both
    /// branch on it; any value other than 0 or 1 leaves the panel unchanged and makes Next do
    /// nothing.
    /// </summary>
    int _panelType;     //  卡类型 0 广告 1 预告

    AdvertisementPanelInfo _advertisementPanelInfo;
    BeforeFragPanelInfo _beforeFragPanelInfo;

    PicturePanelTransferData _picPanelTrans;

    protected override void _Init() {
        UIEventListener.Get(btnBack.gameObject).onClick += onClickBtnBack;
        UIEventListener.Get(btnNext.gameObject).onClick += onClickBtnNext;
    }

    protected override void _OnDestory() {
        UIEventListener.Get(btnBack.gameObject).onClick -= onClickBtnBack;
        UIEventListener.Get(btnNext.gameObject).onClick -= onClickBtnNext;
    }

    void onClickBtnBack(GameObject go) {
        PureMVC.Patterns.Facade.Instance.SendNotification("HIDE_AD_PICTURE_PANEL");
    }

    /// <summary>
    /// Server time in seconds, set from the prize info and then advanced by updateCurrentTime. It
    /// stays 0 until a prize card has been shown.
    /// </summary>
    long currentTime;
    bool isCurrentTimeTicking;

    void onClickBtnNext(GameObject go) {
        if (this._panelType == 0)  // 广告按钮点击 跳转到 广告卡详细
        {
            PureMVC.Patterns.Facade.Instance.SendNotification("SHOW_ADVERTISEMENT_PANEL");
        }
        else if (this._panelType == 1)  // 预告 跳转到 预告详细
        {
            if (_picPanelTrans == null) {
                return;
            }
            // A zero time means no prize card has been shown yet, so the transfer data keeps its
            // own server time instead of being overwritten.
            if (currentTime != 0) {
                _picPanelTrans.prizePanelTrans.currentSevTime = currentTime;
            }
            PureMVC.Patterns.Facade.Instance.SendNotification("SHOW_PRIZE_BEFORE_PANEL", _picPanelTrans.prizePanelTrans);
        }
    }
    
    public void InitPanel(PicturePanelTransferData picPanelTrans) {
        if (picPanelTrans == null) {
            return;
        }
        _picPanelTrans = picPanelTrans;
        // Nothing is drawn here. This only stores the data and signals the update, and the filling
        // happens in UpdatePanel, which reads both card infos from the proxy.
        PureMVC.Patterns.Facade.Instance.SendNotification("UPDATE_AD_PICTURE_PANEL");
    }

    public void UpdatePanel() 
    {
        // Both infos are refreshed from the proxy on every call, before the null check, so they
        // hold the latest proxy data even when no transfer data is set.
        _advertisementPanelInfo = proxy.advertisementPanelInfo;
        _beforeFragPanelInfo = proxy.beforeFragPanelInfo;

        if(_picPanelTrans == null){
            return;
        }

        _panelType = _picPanelTrans.cardType;
        switch (_panelType) {
            case 0:
                updateAdPicPanel();
                break;
            case 1:
                updatePrizePicPanel();
                break;
            default:
                break;
        }
		
	}
    
    void updateAdPicPanel() {
        if (_advertisementPanelInfo == null) {
            return;
        }
        loadImg(_advertisementPanelInfo.topShowTexUrl);
        goodsName.text      = _advertisementPanelInfo.goodsName;
        // The price is shown as a whole number with a fixed .00 suffix, so a price of 25 reads as
        // ¥ 25.00.
        goodsPrice.text     = "¥ " + _advertisementPanelInfo.goodsPrice.ToString() + ".00";
        if (typeTag != null) {
            typeTag.spriteName = AdSpriteTag;
        }
        if (descriptionInfo != null) {
            descriptionInfo.text = AdDescription;
        }
    }

    void updatePrizePicPanel() {

        if (_beforeFragPanelInfo == null) {
            return;
        }
        loadImg(_beforeFragPanelInfo.topShowTexUrl);
        goodsName.text = _beforeFragPanelInfo.fragName;
        goodsPrice.text = "¥ " + _beforeFragPanelInfo.price.ToString() + ".00";
        if (typeTag != null) {
            typeTag.spriteName = PrizeSpriteTag;
        }
        if (descriptionInfo != null) {
            descriptionInfo.gameObject.SetActive(true);
            string time = _beforeFragPanelInfo.endTime;
            // endTime is expected as three dash-separated parts. Only the first two characters of
            // the third part are kept as the day, so anything after them is dropped. Any other
            // shape leaves the description text as it was.
            string[] times = time.Split('-');
            if (times != null && times.Length == 3) {
                descriptionInfo.text = times[0] + "年" + times[1] + "月" + times[2].Substring(0, 2) + "日前有效";
            }
        }
        currentTime = GlobalUtil.GetTimeSeconds(_beforeFragPanelInfo.serverCurTime);
        // This adds one per second to the server time so the prize detail panel gets a current
        // clock. The repeating invoke is started once; showing the prize card again only resets
        // the time.
        if (!isCurrentTimeTicking) {
            isCurrentTimeTicking = true;
            InvokeRepeating("updateCurrentTime", 0, 1f);
        }
    }

    void updateCurrentTime() {
        currentTime += 1;
    }

    void loadImg(string[] texUrl) {
        if (texUrl == null || texture == null) {
            return;
        }
        // All URLs load into the same texture, so the last one loaded stays on screen. An empty
        // entry hides the texture until a later URL shows it again.
        for (int i = 0; i < texUrl.Length; i++) {
            string url = texUrl[i];
            if (string.IsNullOrEmpty(url)) {
                texture.gameObject.SetActive(false);
            }
            else {
                texture.gameObject.SetActive(true);
                ProtocolConvertAssistant.instance.LoadImgFormSrc(url, this.texture);
            }
        }
    }


	/// <summary>
	/// 更新页面显示
	/// </summary>
	void updatePrizePictureData()
	{
		switch (_panelType)
		{
		case 0:
			goodsName.text = _advertisementPanelInfo.goodsName;
			goodsPrice.text = "¥ " + _advertisementPanelInfo.goodsPrice.ToString() + ".00";
			break;
		case 1:
			break;

		default:
			break;
		}
		
	}

    /// <summary>
    /// Drops the texture reference before the base close callback runs with this panel's key.
    /// </summary>
    public void CloseSelf()
    {
        this.texture = null;
        call_back_closeSelf(selfKeyName);
    }

}
