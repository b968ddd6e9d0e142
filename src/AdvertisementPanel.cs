/*
 * Shows the advertisement card detail: goods and enterprise text, a QR image, and two bottom tabs
 * that switch between a digest view and a shop record view inside a vertical scroll area.
 * UpdateAdvertisementPanel pulls AdvertisementPanelInfo from MainSceneProxy, writes it into the
 * labels and then re-stacks the scroll children. Arrow buttons fold the goods details and
 * enterprise sections, hide empty enterprise rows and re-stack the layout, while the contact
 * buttons hand the phone, email or URL to NativeManager. The layout runs once on the first update
 * after each enable and again after data or fold changes, and a report request swaps the report
 * button sprite when its callback arrives.
 */
using UnityEngine;
using Game.Common.tools.WWWTool;
using Assets.Scripts.Net.Protocol;

public class AdvertisementPanel : PanelUI_Base {
    #region 变量
    const string IMG_DIGESTNORMAL = "info_normal_btn";// 资讯摘要 页页卡按钮
    const string IMG_DIGESTCLICKED = "info_down_btn";
    const string IMG_INFORECODINGNORMAL = "record_normal_btn";// 店铺信息记录 记录页卡按钮
    const string IMG_INFORECODINGCLICKED = "record_down_btn";
    /// <summary>
    /// Gap in local units left below the last visible enterprise row before the cutting line.
    /// </summary>
    const float END_SPACE = 5f;

    /// <summary>
    ///  画面的静态内容：包含四部分
    ///  1、顶部导航按钮：返回键和举报键，显示商品的条码编号，地区领取的代码和名字
    ///  2、商品信息展示面板：包括商品的基本信息详细。
    ///  3、店铺信息展示面板：店铺基本信息；
    ///  4、底部页签切换：资讯摘要和店铺信息记录的页签的两个按钮以及控制信息内容显示的面板
    /// </summary>
    public UIButton btnBack;
    public UIButton btnDigest;
    public UIButton btnInfoRecoding;
    public UIButton btnReport; //举报按钮
    public UIButton btnEnterpriseInformation;
    public UIButton btnGoodsDetails;
    public UILabel codeLabel;
    public UILabel goodsProvider;
    public UILabel txtGoodsName;
    public UILabel txtGoodsPrice;
    public UILabel txtGoodsDetails;
    public UILabel txtEnterpriseName;
    public UILabel txtPhoneNum;
    public UILabel txtAddress;
    public UILabel txtWebAddress;
    public UILabel txtEmail;
    public UILabel txtWeiXinNum;
    public UILabel txtQQNum;
    public UILabel txtBlog;
    public UIWidget digestPanel;
    public UIWidget infoRecodePanel;
    public Transform scrollPanel;
    public UITexture twoDimensionTexure;   // 二维码图片
    public UIButton ShareBtn;      // 分享按钮

    public Transform contentEnterpriseInformation; // 企业信息
    public Transform contentGoodsDetails; // 商品详细

    public Transform[] digestPanelModules; // 资讯摘要 面板模块
    public Transform[] infoPanelModules;   // 店铺信息记录 面板模块

    /// <summary>
    /// Fold states. Both start false, so the first click on either arrow opens its section.
    /// </summary>
    bool isGoodsDetailsArrowUp;
    bool isEnterpriseInfoArrowUp;
    //需要双向绑定的数据对象
    AdvertisementPanelInfo _advertisementPanelInfo;

    public Transform cuttingLine;
    public UIButton btnPhoneNo;
    public UIButton btnWebAddress;      // 网址触发按钮
    public UIButton btnEmail;           // 邮箱触发按钮
    public UIButton btnBlog;
    /// <summary>
    /// Phone parts kept from the last data update. The label shows them joined with dashes, while
    /// the dial action uses only the zone and the number.
    /// </summary>
    string phoneZoneNo;
    string phoneNo;
    string extendNo;

    //界面内容显示
    TableType tableType;

    /// <summary>
    /// Cleared on each enable so that _Update runs one layout pass on the next frame.
    /// </summary>
    bool isUpdateLayout;


    public enum TableType : int     // 底部页签切换
    {
        DIGEST_TABEL,
        RECORD_TABEL
    }

    public MainSceneProxy proxy {
		get { return PureMVC.Patterns.Facade.Instance.RetrieveProxy (MainSceneProxy.NAME) as MainSceneProxy; }
	}

    #endregion


    #region 生命周期函数

	protected override void _Init()
	{
        //绑定界面事件
        UIEventListener.Get(btnBack.gameObject).onClick += onClickBtnBack;
        UIEventListener.Get(btnDigest.gameObject).onClick += OnClickTable;
        UIEventListener.Get(btnInfoRecoding.gameObject).onClick += OnClickTable;
        UIEventListener.Get(btnReport.gameObject).onClick += onClickBtnReport;

        UIEventListener.Get(btnEnterpriseInformation.gameObject).onClick += onClickArrow;
        UIEventListener.Get(btnGoodsDetails.gameObject).onClick += onClickArrow;
        
        UIEventListener.Get(btnPhoneNo.gameObject).onClick += OnClickBtnPhoneNo;
        UIEventListener.Get(btnWebAddress.gameObject).onClick += OnClickBtnUrl;
        UIEventListener.Get(btnEmail.gameObject).onClick += OnClickBtnEmail;
        UIEventListener.Get(btnBlog.gameObject).onClick += OnClickBtnUrl;

        if (ShareBtn != null) {
            UIEventListener.Get(ShareBtn.gameObject).onClick += OnClickShareBtn;
        }

        updateTable(tableType);
        updatePanel(tableType);

    }

	protected override void _OnDestory()
	{
        //取消绑定的界面事件
        UIEventListener.Get(btnBack.gameObject).onClick -= onClickBtnBack;
        UIEventListener.Get(btnDigest.gameObject).onClick -= OnClickTable;
        UIEventListener.Get(btnInfoRecoding.gameObject).onClick -= OnClickTable;
        UIEventListener.Get(btnReport.gameObject).onClick -= onClickBtnReport;

        UIEventListener.Get(btnEnterpriseInformation.gameObject).onClick -= onClickArrow;
        UIEventListener.Get(btnGoodsDetails.gameObject).onClick -= onClickArrow;
        UIEventListener.Get(btnPhoneNo.gameObject).onClick -= OnClickBtnPhoneNo;
        UIEventListener.Get(btnWebAddress.gameObject).onClick -= OnClickBtnUrl;
        UIEventListener.Get(btnEmail.gameObject).onClick -= OnClickBtnEmail;
        UIEventListener.Get(btnBlog.gameObject).onClick -= OnClickBtnUrl;

        if (ShareBtn != null) {
            UIEventListener.Get(ShareBtn.gameObject).onClick -= OnClickShareBtn;
        }

    }
    #endregion
    public void InitPanel() {
        PureMVC.Patterns.Facade.Instance.SendNotification("UPDATE_ADVERTISEMENT_PANEL");
    }

    void OnClickShareBtn(GameObject go) {
        PureMVC.Patterns.Facade.Instance.SendNotification("SHOW_SHARE_PANEL");
    }

    #region 界面事件

    void onClickBtnBack(GameObject go)
    {
        PureMVC.Patterns.Facade.Instance.SendNotification("HIDE_ADVERTISEMENT_PANEL");
    }

    void OnClickTable(GameObject obj)
    {
        if (this.btnDigest == null)
        {
            return;
        }
        // Any sender other than the digest button selects the record tab, so only these two
        // buttons should be bound here.
        if (object.ReferenceEquals(obj, this.btnDigest.gameObject))
        {
            tableType = TableType.DIGEST_TABEL;
        }
        else
        {
            tableType = TableType.RECORD_TABEL;
        }
        updateTable(tableType);
        updatePanel(tableType);
        updateLayout();
    }
		
	void updateTable(TableType type)
	{
        if (this.btnDigest == null || this.btnInfoRecoding == null)
        {
            return;
        }
        // Each button shows its pressed sprite only while its own tab is selected, so exactly one
        // of the two looks pressed.
        this.btnDigest.normalSprite = type == TableType.DIGEST_TABEL ? IMG_DIGESTCLICKED : IMG_DIGESTNORMAL;
        this.btnInfoRecoding.normalSprite = type == TableType.RECORD_TABEL ? IMG_INFORECODINGCLICKED : IMG_INFORECODINGNORMAL;
	}

    void updatePanel(TableType type)
    {
        if (this.digestPanel == null || this.infoRecodePanel == null)
        {
            return;
        }
        if (type == TableType.DIGEST_TABEL)
        {
            this.digestPanel.gameObject.SetActive(true);
            this.infoRecodePanel.gameObject.SetActive(false);
        }
        else
        {
            this.digestPanel.gameObject.SetActive(false);
            this.infoRecodePanel.gameObject.SetActive(true);
        }
    }

    void onClickBtnReport(GameObject go)
    {
        if (_advertisementPanelInfo == null)
        {
            return;
        }
		// The report goes through MainSceneCommand as a request carrying the goods ID, the app ID
		// and the callback; the notification type names the request.
		PureMVC.Patterns.Facade.Instance.SendNotification(MainSceneCommand.NAME, new ReqDoReportPrize(_advertisementPanelInfo.goodsID, GameConfig.AppID, reportCallback), "Request_doReportPrize");
    }

    void reportCallback(object obj)
    {
        //change the button of report
        if (this.btnReport == null)
        {
            return;
        }
        // The callback ignores its argument, so any reply marks the button as reported.
        this.btnReport.normalSprite = ResConfig.IMG_REPORT_CLICKED;
    }

    
    void onClickArrow(GameObject go)
    {
        if (this.btnGoodsDetails == null || this.btnEnterpriseInformation == null)
        {
            return;
        }
        // The goods details toggle updates both the normal and hover sprites and recomputes the
        // scroll collider. The enterprise toggle changes only the normal sprite and re-stacks its
        // rows.
        if (object.ReferenceEquals(go, this.btnGoodsDetails.gameObject))
        {
            isGoodsDetailsArrowUp = !isGoodsDetailsArrowUp;
            this.btnGoodsDetails.normalSprite = isGoodsDetailsArrowUp ? ResConfig.IMG_ARROW_UP : ResConfig.IMG_ARROW_DOWN;
            this.btnGoodsDetails.hoverSprite = isGoodsDetailsArrowUp ? ResConfig.IMG_ARROW_UP : ResConfig.IMG_ARROW_DOWN;
            contentGoodsDetails.gameObject.SetActive(isGoodsDetailsArrowUp);
            updateScrollPanelCollider(digestPanelModules);
        }
        else
        {
            isEnterpriseInfoArrowUp = !isEnterpriseInfoArrowUp;
            this.btnEnterpriseInformation.normalSprite = isEnterpriseInfoArrowUp ? ResConfig.IMG_ARROW_UP : ResConfig.IMG_ARROW_DOWN;
            if (contentEnterpriseInformation != null) {
                contentEnterpriseInformation.gameObject.SetActive(isEnterpriseInfoArrowUp);
            }
            updateEnterpriseInfo();
        }
        // Either fold shows or hides content, so the scroll children are re-stacked afterwards.
        updateLayout();
    }

    /// <summary>
    /// Grows the box collider of scrollPanel so that its height covers the summed widget heights of
    /// the given modules. It never shrinks the collider, and each non-null module must carry a
    /// UIWidget.
    /// </summary>
    void updateScrollPanelCollider(Transform[] modules) {
        if (modules == null ||modules.Length == 0) {
            return;
        }
        float totalHeight = 0f;
        float height = 0f;
        Vector3 origen = Vector3.zero;
        for (int i = 0; i < modules.Length; i++) {
            Transform item = modules[i];
            if (item == null) {
                continue;
            }
            height = item.GetComponent<UIWidget>().localSize.y;
            totalHeight += height;
        }
        BoxCollider collider = scrollPanel.GetComponent<BoxCollider>();
        Vector2 size = collider.size;
        
        if (totalHeight > size.y) {
            // Moving the center down by half the growth keeps the top edge in place. With a
            // collider height of 400 and modules totalling 600, the center drops by 100 and the
            // height becomes 600.
            collider.center -= new Vector3(0f, (totalHeight - size.y) / 2, 0f);
            collider.size   = new Vector2(size.x, totalHeight);
        }
    }
    #endregion

    #region 双向绑定实现

    /// <summary>
    /// Reads the current info from the proxy; with none, every label keeps its previous text. Each
    /// label is optional and is only written when assigned.
    /// </summary>
    public void UpdateAdvertisementPanel()
    {
        _advertisementPanelInfo = proxy.advertisementPanelInfo;

        if (_advertisementPanelInfo == null)
        {
            return;
        }

        if (this.codeLabel != null) {
            codeLabel.text = "NO." + _advertisementPanelInfo.codeLabel;
        }	
        if (this.goodsProvider != null)
        {
            goodsProvider.text = _advertisementPanelInfo.goodsProvider; 
        }
        if (this.txtGoodsName != null)
        {
            this.txtGoodsName.text = _advertisementPanelInfo.goodsName; 
        }    
        if (this.txtGoodsPrice != null)
        {
            // Unlike the picture panel, the price here has no currency sign, only the .00 suffix.
            this.txtGoodsPrice.text = _advertisementPanelInfo.goodsPrice.ToString() + ".00";
        }  
        if (this.txtGoodsDetails != null)
        {
            this.txtGoodsDetails.text = _advertisementPanelInfo.goodsDetails; 
        }   
        if (this.txtEnterpriseName != null)
        {
            this.txtEnterpriseName.text = _advertisementPanelInfo.enterpriseName; 
        }
        if (this.txtPhoneNum != null) {
            phoneZoneNo = _advertisementPanelInfo.phoneZoneNo;
            phoneNo = _advertisementPanelInfo.phoneNo;
            extendNo = _advertisementPanelInfo.extendNo;
            // With no zone number the phone number shows alone. Otherwise zone and number are
            // joined with a dash, and the extension is added after another dash only when present,
            // giving zone-number-extension.
            if (string.IsNullOrEmpty(phoneZoneNo)) {
                txtPhoneNum.text = phoneNo;
            }
            else {
                txtPhoneNum.text = string.IsNullOrEmpty(extendNo) ? phoneZoneNo + "-" + phoneNo : phoneZoneNo + "-" + phoneNo + "-" + extendNo;
            }
            
        }	
        if (this.txtAddress != null)
        {
            this.txtAddress.text = _advertisementPanelInfo.address; 
        }
        if (this.txtWebAddress != null)
        {
            this.txtWebAddress.text = _advertisementPanelInfo.webAddress; 
        }
        if (this.txtEmail != null)
        {
            this.txtEmail.text = _advertisementPanelInfo.email; 
        }
        if (this.txtWeiXinNum != null)
        {
            this.txtWeiXinNum.text = _advertisementPanelInfo.weiXinNum; 
        }
        if (this.txtQQNum != null)
        {
            this.txtQQNum.text = _advertisementPanelInfo.qqNum; 
        }
        if (this.txtBlog != null)
        {
            this.txtBlog.text = _advertisementPanelInfo.blog; 
        }

        //显示二维码
        //加载图片
        if (twoDimensionTexure != null && !string.IsNullOrEmpty(_advertisementPanelInfo.twoDimensionTexUrl))
        {
            ProtocolConvertAssistant.instance.LoadImgFormSrc(_advertisementPanelInfo.twoDimensionTexUrl, twoDimensionTexure);
        }
        else if (twoDimensionTexure != null) {
            twoDimensionTexure.gameObject.SetActive(false);
        }
        updateLayout();
    }

    /// <summary>
    /// Stacks the enterprise rows downward from the local origin, hiding each row whose second
    /// child's UILabel text is empty, then places the cutting line END_SPACE below the visible
    /// rows. For three rows 40 high with the middle one empty, the rows sit at 0 and -40 and the
    /// line sits at -85. Each row needs at least two children and a UIWidget.
    /// </summary>
    void updateEnterpriseInfo() {
        if (infoPanelModules == null || infoPanelModules.Length == 0) {
            return;
        }
        float height     = 0f;
        Vector3 origen = Vector3.zero;
        for (int i = 0; i < infoPanelModules.Length; i++) {
            Transform item = infoPanelModules[i];
            Transform child = item.GetChild(1);
            string cellText = child.GetComponent<UILabel>().text;
            if (string.IsNullOrEmpty(cellText)) {
                item.gameObject.SetActive(false);
            }
            else {
                Vector2 size = item.GetComponent<UIWidget>().localSize;
                item.localPosition = origen;
                origen = new Vector3(origen.x, origen.y - size.y, origen.z);
                height += size.y;
            }
        }
        cuttingLine.localPosition = new Vector3(cuttingLine.localPosition.x, -(height + END_SPACE), 0f);
    }

    #region 拨打电话相关
    void OnClickBtnPhoneNo(GameObject obj) {

        if (obj == null) {
            return;
        }
        // Dialling uses the zone and the number run together and trimmed, without dashes or the
        // extension.
        string phone = phoneZoneNo + phoneNo;
		NativeManager.getInstance.OpenPhone(phone.Trim());
		
    }

    // 邮箱触发
    void OnClickBtnEmail(GameObject obj) {
        if (obj == null) {
            return;
        }
        // The address is read from a UILabel on the clicked object itself, so the email button
        // needs one.
        NativeManager.getInstance.OpenEmail(string.Empty, string.Empty, obj.GetComponent<UILabel>().text, new string[] { string.Empty });
    }
    //网址触发
    void OnClickBtnUrl(GameObject obj) {
        if (obj == null) {
            return;
        }
        // Both the web address button and the blog button land here. Each must carry a UILabel
        // that holds the URL to open.
        NativeManager.getInstance.OpenURL(obj.GetComponent<UILabel>().text);
    }
    #endregion
    /// <summary>
    /// Stacks the active children of scrollPanel top to bottom, placing each directly below the
    /// previous one by its UIWidget height. Stacking starts at the first child's position only when
    /// that child is active; otherwise it starts at the local origin. Each active child needs a
    /// UIWidget.
    /// </summary>
    void updateLayout() {
        if (scrollPanel == null) {
            return;
        }
        float totalHeight = 0f;
        float height = 0f;
        Vector3 origen = Vector3.zero;
        for (int i = 0; i < scrollPanel.childCount; i++) {
            Transform item = scrollPanel.GetChild(i);
            if (item == null) {
                continue;
            }
            if (!item.gameObject.activeSelf) {
                continue;
            }
            if (i == 0) {
                origen = item.localPosition;
            }
            // Children with their own layout helper are rearranged first, so their widget height
            // is current before it is read.
            if (item.GetComponent<ItemsUpdateLayout>() != null) {
                item.GetComponent<ItemsUpdateLayout>().UpdateLayout();
            }
            height = item.GetComponent<UIWidget>().localSize.y;
            totalHeight += height;
            
            item.localPosition = origen;
            origen = new Vector3(item.localPosition.x, item.localPosition.y - height, item.localPosition.z);
        }
    }
    /// <summary>
    /// Runs the layout once per enable, on the first update after _OnEnable clears the flag.
    /// </summary>
    protected override void _Update()
    {
        if (!isUpdateLayout)
        {
            isUpdateLayout = true;
            updateLayout();
        }
    }

    protected override void _OnEnable()
    {
        isUpdateLayout = false;
    }

    public void CloseSelf()
    {
        // Drops the QR texture reference before the base close callback runs with this panel's
        // key.
        this.twoDimensionTexure = null;
        call_back_closeSelf(selfKeyName);
    }

    #endregion
}
