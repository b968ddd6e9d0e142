/*
 * Treasure box window with two tabs, recent cards and my prizes, sharing one content area. _Init
 * wires the buttons, shows the count badge and fills the recent tab from
 * MainSceneDataManager.recentyOpenCards. The my-prize tab drops non-chip cards from that list and
 * requests the prize list; its callback shows either the no-award panel or the prize table. The
 * recent tab requests opened cards and rebuilds itself in its callback. panelDepth, taken from the
 * recent panel, goes to whichever panel replaces it so both tabs draw at the same depth.
 */
using UnityEngine;
using System.Collections;


using Managers.ModuleData;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Game.Common.data;
using Managers.ModuleData.JsonParserClass;
using ZALMERIOEngine.Collections;
using Game.Common.tools;
using ZALMERIOEngine.Log;



public class TreasureBoxPanelNew : PanelUI_Base
{
    public UIButton btnExit;                //退出按钮
    public UIButton btnGetRecently;         //最近获得
    public UIButton btnMyAward;             //我的奖品面板按钮
    public UIButton btnNoAwardConfirm;      //没中奖时的暂时离开按钮


    /// <summary>
    /// InitTreasurePanel reparents the recent panel under this widget at local zero, so this widget
    /// fixes where the content appears.
    /// </summary>
    public UIWidget contentRelativeStartPos;//单项显示面板的母物体用来定位
    //没有中奖的面板    
    public UIPanel noAwardPanel;

    //最近获得的面板
    public UIPanel getRecentlyPanel;      // 单项面板
    
    //我的奖品面板
    public UIPanel myPrizePanel;//我的奖品面板自己
    /// <summary>
    /// Both tables are filled through init and cleared through Destory.
    /// </summary>
    public AutoScrollViewTable recentlyTable;//最近获得奖品滚动
    public AutoScrollViewTable prizeTable;    //我的奖品滚动面板


    public UIButton imgGetRecently;
    public UIButton imgMyAward;

    public Transform objGetRecently;//让最近获得带有红点
    public UILabel txtTurnTimes;    //最近获得里面的图片  红点里面显示要翻奖的数量Pic

    public Transform objTxtMyAward;

    public UILabel txtMyAward;  //我的奖品里面数量翻奖之后新获得的显示新获得的数量



    /// <summary>
    /// Depth of getRecentlyPanel, captured in InitTreasurePanel and copied onto the no-award or
    /// prize panel when one of them is shown instead.
    /// </summary>
    private int panelDepth;

    public MainSceneProxy proxy
    {
        get
        {
            // Fetched from the facade on each access; the as cast gives null if the registered
            // object has another type.
            return Facade.Instance.RetrieveProxy(MainSceneProxy.NAME) as MainSceneProxy;
        }
    }
    //---------------------------------------------[override function]
    protected override void _Init()
    {

        UIEventListener.Get(btnExit.gameObject).onClick += onClickBtnExit;
        UIEventListener.Get(btnGetRecently.gameObject).onClick += onClickBtnGetRecently;
        UIEventListener.Get(btnMyAward.gameObject).onClick += onClickBtnMyPrize;
        UIEventListener.Get(btnNoAwardConfirm.gameObject).onClick += onClickBtnNoAwardConfirm;

        // The badge is updated first; InitTreasurePanel then records panelDepth before the recent
        // table is filled.
        UpdatePanel();

        InitTreasurePanel();
        SetGetRecentlyPhalanx();
    }

    //根据"我的宝箱"结束后的数据更新界面
    public void UpdateTreasureBoxPanel()
    {
        //重置点击数
        proxy.clickedNum = 0;
        // MyAwardNum becomes the prize count only when the list exists; otherwise it keeps its old
        // value.
        if (MainSceneDataManager.instance.myPrizeInfos != null)
        { 
            proxy.MyAwardNum = MainSceneDataManager.instance.myPrizeInfos.Count; 
        }
    }
    /// <summary>
    /// Takes the same exit steps as onClickBtnExit but leaves recentyObtainItemNum unchanged.
    /// </summary>
    private void onClickBtnNoAwardConfirm(GameObject go)
    {
        // 隐藏宝箱界面
        Facade.Instance.SendNotification("HIDE_TREASURE_BOX_PANEL");
        //已打开的关闭处理
        Scene.Instance.uiRoot2D.GetComponent<MainSceneView>().OutTheTreasureChest();
    }


    /// <summary>
    /// Sends the prize-list request with the app ID through MainSceneCommand;
    /// getRecentPrizeListCallback is its callback.
    /// </summary>
    public void UpdateMyAwardInfoList()
    {

        //请求获取我的所有奖品
        Facade.Instance.SendNotification(MainSceneCommand.NAME,
                new Game.Common.tools.WWWTool.ReqGetRecentPrizeListData(GameConfig.AppID, 50, getRecentPrizeListCallback),
                "Request_getRecentPrizeList");
    }
    /// <summary>
    /// obj is not read; the rows come from proxy.setMyAwardParam, and the recent panel is hidden in
    /// every case.
    /// </summary>
    private void getRecentPrizeListCallback(object obj = null)
    {

        getRecentlyPanel.transform.gameObject.SetActive(false);

        // An empty list shows the no-award panel at panelDepth; otherwise the prize panel takes
        // that depth and its table is rebuilt.
        if (proxy.setMyAwardParam().Count <= 0)
        {
            noAwardPanel.transform.gameObject.SetActive(true);
            noAwardPanel.depth = panelDepth;
            myPrizePanel.transform.gameObject.SetActive(false);

        }
        else
        {
            noAwardPanel.transform.gameObject.SetActive(false);
            myPrizePanel.transform.gameObject.SetActive(true);
            myPrizePanel.depth = panelDepth;
            SetAwardPhalanx();
        }


        // false draws the my-prize tab as the selected one.
        HighlightBtn(false);

    }
    //---------------------------------------------[UI related functions]
    public void onClickBtnExit(GameObject go)
    {
        Facade.Instance.SendNotification("HIDE_TREASURE_BOX_PANEL");

        //已打开的关闭处理
        Scene.Instance.uiRoot2D.GetComponent<MainSceneView>().OutTheTreasureChest();

        // recentyObtainItemNum is reset to zero on leaving through this button.
        if (proxy != null)
        {
            proxy.recentyObtainItemNum = 0;
        }
    }


    /// <summary>
    /// 初始化宝箱面板
    /// </summary>
    private void InitTreasurePanel()
    {
        //显示最近获得面板
        getRecentlyPanel.transform.gameObject.SetActive(true);
        // Captured here, while the recent panel is the one shown, so the other panels can later
        // copy this depth.
        panelDepth = getRecentlyPanel.depth;

        //隐藏其他内容面板
        noAwardPanel.transform.gameObject.SetActive(false);        
        myPrizePanel.transform.gameObject.SetActive(false);

        Logger.Log("contentRelativeStartPos.topAnchor.relative=" + contentRelativeStartPos.topAnchor.absolute);

        //获取内容面板大小
        Vector2 contentPanelViewSize = getRecentlyPanel.GetViewSize();

        //将内容面板作为布局父节点的孩子
        getRecentlyPanel.transform.parent = contentRelativeStartPos.transform;
        getRecentlyPanel.transform.localPosition = Vector3.zero;
    }
    /// <summary>
    /// Snaps the recent panel back to its start and clears the prize table, then requests opened
    /// cards; the recent tab is rebuilt in getHasOpenedCardsCallback.
    /// </summary>
    public void onClickBtnGetRecently(GameObject go = null)
    {
        if (getRecentlyPanel != null)
        {
            //直接设置无动画效果
            getRecentlyPanel.transform.localPosition = Vector3.zero;

            UIPanel panel = getRecentlyPanel.GetComponent<UIPanel>();
            if (panel != null)
            {
                panel.clipOffset = Vector2.zero;
            }
            SpringPanel.Begin(getRecentlyPanel.gameObject, Vector3.zero, 0);           // 弹簧面板

        }//切换面板处理
        if (prizeTable != null)
        {
            prizeTable.Destory();
        }
        /// 刷新面板信息
        Facade.Instance.SendNotification(MainSceneCommand.NAME,
                new Game.Common.tools.WWWTool.ReqgetHasOpenedCardsData(GameConfig.AppID, getHasOpenedCardsCallback),
                "Request_getHasOpenedCards");
        
    }
    private void getHasOpenedCardsCallback(object obj = null)
    {
        // Re-running InitTreasurePanel shows the recent panel again, hides the other two and
        // re-reads panelDepth before the table is refilled.
        InitTreasurePanel();
        SetGetRecentlyPhalanx();
        
        HighlightBtn(true);
    }

    private void SetGetRecentlyPhalanx()
    {
        //初始化无限滚动区域
        ArrayList datas = proxy.setParam(MainSceneDataManager.instance.recentyOpenCards);
        // The ArrayList built by proxy.setParam becomes the table's rows.
        recentlyTable.init(datas);
    }

    /// <summary>
    /// Clears the recent table and rewinds its panel without refilling it; refilling happens only
    /// in _Init and getHasOpenedCardsCallback.
    /// </summary>
    private void ResetGetRecentlyPhalanx()
    {
        if (recentlyTable != null)
        {
            recentlyTable.Destory();
        }

        if (getRecentlyPanel != null)
        {
            getRecentlyPanel.transform.localPosition = Vector3.zero;

            UIPanel panel = getRecentlyPanel.GetComponent<UIPanel>();
            if (panel != null)
            {
                panel.clipOffset = Vector2.zero;
            }
        }
    }

    /// <summary>
    /// Parameterless entry point that passes the button's object on to the click handler.
    /// </summary>
    public void onClickBtnMyPrize()
    {
        onClickBtnMyPrize(btnMyAward.gameObject);
    }
    //获取奖品列表请求处理
    private void onClickBtnMyPrize(GameObject go)
    {
        if (myPrizePanel != null)
        {
            //直接设置无动画效果
            myPrizePanel.transform.localPosition = Vector3.zero;

            UIPanel panel = myPrizePanel.GetComponent<UIPanel>();
            if (panel != null)
            {
                panel.clipOffset = Vector2.zero;
            }
            SpringPanel.Begin(myPrizePanel.gameObject, Vector3.zero, 0);           // 弹簧面板  宝箱奖品滚动面板

        }
        //删除已获得奖品中的已查看信息啊
        for (int i = 0; MainSceneDataManager.instance.recentyOpenCards != null && i < MainSceneDataManager.instance.recentyOpenCards.Count; )
        {
            // The index advances only when a card is kept, because Remove shifts later cards down
            // onto i. Example: [chip, other, chip] removes the middle card and keeps the two
            // chips; null entries are skipped and stay.
            CardData cardData = MainSceneDataManager.instance.recentyOpenCards[i];

            if (cardData == null)
            {
                i++;
                continue;
            }
            if (cardData.type != GoodsType.CHIP_TYPE)
            {
                MainSceneDataManager.instance.recentyOpenCards.Remove(cardData);
                continue;
            }
            else
            { 
                i = i + 1;
                continue;
            }
        }

        // The prize-list request goes out before the recent table is cleared; the panels switch
        // only when its callback arrives.
        UpdateMyAwardInfoList();
        ResetGetRecentlyPhalanx();
    }

    //我的奖品界面
    private void SetAwardPhalanx()
    {

        //初始化无限滚动区域
        ArrayList datas = proxy.setMyAwardParam();
        
        // With no prizeTable assigned, no rows are drawn.
        if (prizeTable != null)
        {
            prizeTable.init(datas);
        }
    }
    

    //点击切换时改变按钮显示
    public void HighlightBtn(bool isLighted)
    {
        // true draws the recent tab with its DOWN sprite and the my-prize tab with UP; false swaps
        // them, so DOWN marks the selected tab.
        if (isLighted)
        {
            imgGetRecently.normalSprite = ResConfig.IMG_RECENTLY_OBTAIN_DOWN;
            imgMyAward.normalSprite = ResConfig.IMG_MY_AWARD_UP;
        }
        else
        {
            imgGetRecently.normalSprite = ResConfig.IMG_RECENTLY_OBTAIN_UP;
            imgMyAward.normalSprite = ResConfig.IMG_MY_AWARD_DOWN;
        }
    }


    //更新界面信息
    public void UpdatePanel()
    {
        // The badge hides when totalAwardItemNum is zero or less, while the label is set to the
        // number either way.
        objGetRecently.gameObject.SetActive(proxy.totalAwardItemNum > 0);
        txtTurnTimes.text = proxy.totalAwardItemNum.ToString() ;
    }
    //---------------------------------------------[override function]
    protected override void _OnDestory()
    {
        UIEventListener.Get(btnExit.gameObject).onClick -= onClickBtnExit;
        UIEventListener.Get(btnGetRecently.gameObject).onClick -= onClickBtnGetRecently;
        UIEventListener.Get(btnMyAward.gameObject).onClick -= onClickBtnMyPrize;
        UIEventListener.Get(btnNoAwardConfirm.gameObject).onClick -= onClickBtnNoAwardConfirm;
    }

    //---------------------------------------------[public function]
    public void CloseSelf()
    {
        // Both tables are cleared before the close request.
        if (recentlyTable != null)
        {
            recentlyTable.Destory();
        }
        if (prizeTable != null)
        {
            prizeTable.Destory();
        }

        call_back_closeSelf(selfKeyName);
    }
};
