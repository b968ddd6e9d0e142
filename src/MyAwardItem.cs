/*
 * Drives one cell in an auto-scrolling table of the player's own prizes. updateData takes a
 * MyPrizeItemInfo, shows its image and name, and keeps the prize id and code. A click sends four
 * requests in a fixed order, each from the previous callback: prize list, exchange record, account
 * info, exchange way. The last callback stores panel data on the proxy, hides the flare sprite and
 * opens the picture panel carrying the stored prize code.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Game.Common.tools.WWWTool;
using Managers.ModuleData.JsonParserClass;
using ZALMERIOEngine.Managers;
using QTFramework;
using Assets.Scripts.Net.Protocol;
using CinderellaTools;

public class MyAwardItem : AutoScrollViewTable.AutoScrollViewTableElement
{
	int _selfIndex = 0;
	private int _myAwardId =0;
    private string _prizeCode;
	public int selfIndex{
		get{
			return _selfIndex;
		}
	}

    public MainSceneProxy proxy
    {
        get
        {
            return Facade.Instance.RetrieveProxy(MainSceneProxy.NAME) as MainSceneProxy;
        }
    }

	public int myAwardId
	{
		get{return _myAwardId;}
		set{_myAwardId = value;}
	}
    public UITexture imgAward;
	public UISprite imgflare;
	public UILabel txtDesc;


	/// <summary>
	/// False until Init first runs, so the first OnEnable, which comes before Start, adds no
	/// listener, and OnDestroy unhooks only after Init hooked.
	/// </summary>
	private bool everInit = false;
    bool isClick = false;

    MyPrizeItemInfo _myAwardItemInfo;

    private void Start ()
    {
		Init();
    }
	
	void OnEnable ()
	{
		// Init runs again on each re-enable, as in GetRecentlyItem; it keeps one listener.
		if(everInit)
		{
			Init();
		}
	}

	 private void Init()
    {
		everInit = true;
        UIEventListener.Get(gameObject).onClick -= onClickSelf;
        UIEventListener.Get(gameObject).onClick += onClickSelf;
    }

	private void OnDestroy()
	{
		if(everInit)
		{
        	UIEventListener.Get(gameObject).onClick -= onClickSelf;
		}
	}

    /// <summary>
    /// Stores the item and keeps its id and code in fields, because the click chain and its last
    /// callback read them later.
    /// </summary>
    public void UpdateItem(MyPrizeItemInfo myAwardItemInfo)
	{
        _myAwardItemInfo = myAwardItemInfo;
        ProtocolConvertAssistant.instance.LoadImgFormSrc(_myAwardItemInfo.imgPrizeUrl, imgAward);
    	txtDesc.text = _myAwardItemInfo.prizeName;
        _myAwardId = _myAwardItemInfo.prizeId;
        _prizeCode = _myAwardItemInfo.prizeCode;
    }

    /// <summary>
    /// Any data that is not a MyPrizeItemInfo leaves the cell showing what it had.
    /// </summary>
    public override void updateData(object data)
    {
        if (data == null || !(data is MyPrizeItemInfo))
        {
            return;
        }

        UpdateItem(data as MyPrizeItemInfo);
    }

	private void onClickSelf(GameObject go)
	{
        isClick = true;
        Facade.Instance.SendNotification(MainSceneCommand.NAME,
                                                new ReqGetPrizeListData(_myAwardItemInfo.prizeId, getPrizeInfoByIdCallback)
                                                , "Request_getPrizeList");

	}
    /// <summary>
    /// Chain callbacks ignore their argument and read the item the cell holds when each reply
    /// arrives.
    /// </summary>
    private void getPrizeInfoByIdCallback(object obj = null)
    {
        Facade.Instance.SendNotification(MainSceneCommand.NAME,
                                                new ReqDoEcRecordData(_myAwardItemInfo.prizeId, GameConfig.AppID, getEcRecordCallback)
                                                , "Request_getExchangeRecord");
    }

    private void getEcRecordCallback(object obj = null)
    {
        Facade.Instance.SendNotification(MainSceneCommand.NAME,
                                                new ReqGetAccInfoByIdData(_myAwardItemInfo.enterAccID, getAccInfoByIdCallBack)
                                                , "Request_getAccInfoById");
    }

    private void getAccInfoByIdCallBack(object obj = null)
    {
        Facade.Instance.SendNotification(MainSceneCommand.NAME,
                                                new ReqGetEcWayData(_myAwardItemInfo.enterAccID, _myAwardItemInfo.prizeId, getEcWayCallback)
                                                , "Request_getEcWay");
    }

    /// <summary>
    /// Opens the panel as a chip-type picture that carries a prize-type entry with this item's
    /// prize code. The flare sprite stays hidden after that.
    /// </summary>
    private void getEcWayCallback(object obj = null)
    {
        proxy._beforeFragPanelInfo = ProtocolConvertAssistant.instance.PrizeInfo2BeforePanelInfo();
        imgflare.gameObject.SetActive(false);
        Facade.Instance.SendNotification("SHOW_AD_PICTURE_PANEL", new PicturePanelTransferData(GoodsType.CHIP_TYPE, new PrizePanelTransferData(GoodsType.PRIZE_TYPE, _prizeCode)));
    }
}
