/*
 * Drives one card cell in an auto-scrolling table of recently obtained cards. The table passes a
 * CardInfo through updateData, and the cell shows it face down, or face up with image, description
 * and fragment count if it is already turned over. Clicking a chip or ad card does one of two
 * things. A closed card is opened through a doOpenCardById request. An open card starts a chain of
 * requests, each sent from the previous callback, that ends in the picture panel. Opening flips
 * the card in two DOTween halves and updates the proxy's award count and the shared card lists.
 */
using UnityEngine;
using DG.Tweening;
using QTFramework;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Managers.ModuleData;
using Managers.ModuleData.JsonParserClass;
using ZALMERIOEngine.Managers;
using Game.Common.tools.WWWTool;
using Assets.Scripts.Net.Protocol;
using CinderellaTools;

public class GetRecentlyItem : AutoScrollViewTable.AutoScrollViewTableElement 
{
	public float _turnOverTime = 0.1f;
	private int _selfIndex = 0;
	public Transform cardFront;
	public Transform cardBack;
	public UITexture imgCardFront;
	public UITexture imgFront;
	public UILabel txtDesc;
	public UILabel txtPercent;

    private string fragPercent;

    /// <summary>
    /// Set by UpdateItem. Every callback in both request chains reads the card the cell holds when
    /// the reply arrives.
    /// </summary>
    public CardInfo _cardInfo;

	/// <summary>
	/// Stays false until Init first runs. Unity calls OnEnable before Start, so this stops the
	/// first OnEnable from hooking the listener, and OnDestroy only unhooks after a hook was added.
	/// </summary>
	private bool everInit = false;

    public MainSceneProxy proxy
    {
        get
        {
            return Facade.Instance.RetrieveProxy(MainSceneProxy.NAME) as MainSceneProxy;
        }
    }

    private void Start ()
    {
		Init();
	}
	
    void OnEnable()
    {
		// Init runs again on each re-enable after the first Start; it keeps one listener.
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
	/// A card that is already turned over is drawn face up. Every other card, including a null one,
	/// takes the face-down branch.
	/// </summary>
	public void UpdateItem(int index, CardInfo cardIndo)
	{
		_selfIndex = index;
		_cardInfo = cardIndo;
		if (_cardInfo!= null && _cardInfo.isTurnOver)
        {
            UpdateTurnedOverCard();
        }
        else
        {
            // A reused cell may still show the card it held before: it is set face down.
            cardFront.localEulerAngles = Vector3.zero;
            cardFront.gameObject.SetActive(true);
            imgCardFront.gameObject.SetActive(true);
            cardBack.gameObject.SetActive(false);
        }
	}

    /// <summary>
    /// Anything that is not a CardInfo is ignored. The index passed is always 0, so cells filled
    /// this way have _selfIndex 0, and doOpenCardByIdCallback passes that 0 back into UpdateItem.
    /// </summary>
    public override void updateData(object data)
    {
        if (data == null || !(data is CardInfo))
		{
			return;
		}
        UpdateItem(0, data as CardInfo);
    }

	/// <summary>
	/// Only chip and ad cards react, and only when GlobalUtil.isNormalClick agrees. An open card
	/// starts the chain getPrizeList, fragment count, exchange record, account info. A closed card
	/// is sent to the server to open, with the current selectPrizeTag.
	/// </summary>
	private void onClickSelf(GameObject go)
	{
		if (_cardInfo != null && GlobalUtil.isNormalClick())
        {
            if(_cardInfo.type == GoodsType.CHIP_TYPE || _cardInfo.type == GoodsType.AD_TYPE)
            {
                if (_cardInfo.isTurnOver)
                {
                    Facade.Instance.SendNotification(MainSceneCommand.NAME,
                                                            new ReqGetPrizeListData(_cardInfo.prizeID, getPrizeInfoByIdCallback)
                                                            , "Request_getPrizeList");
                }
                else
                {
                    Facade.Instance.SendNotification(MainSceneCommand.NAME,
                                                            new ReqDoOpenCardByIdData(_cardInfo.cardID, GameConfig.AppID, MainSceneDataManager.instance.selectPrizeTag, doOpenCardByIdCallback)
                                                            , "Request_doOpenCardById");
                }
            }
        }
	}

    /// <summary>
    /// Each chain callback ignores its argument and sends the next request, using the stored card's
    /// prizeID or enterAccID.
    /// </summary>
    private void getPrizeInfoByIdCallback(object obj = null)
    {
        Facade.Instance.SendNotification(MainSceneCommand.NAME,
                                                new ReqGetPrizeFragmentCountByCondtionData(GameConfig.AppID, _cardInfo.prizeID, getPrizeFragmentCountByCondtionCallback)
                                                , "Request_getPrizeFragmentCountByCondtion");
    }

    private void getPrizeFragmentCountByCondtionCallback(object obj = null)
    {
       Facade.Instance.SendNotification(MainSceneCommand.NAME,
                                                            new ReqDoEcRecordData(_cardInfo.prizeID, GameConfig.AppID, getEcRecordCallback)
                                                            , "Request_getExchangeRecord");
    }

    private void getEcRecordCallback(object obj = null)
    {
        Facade.Instance.SendNotification(MainSceneCommand.NAME,
                                                            new ReqGetAccInfoByIdData(_cardInfo.enterAccID, getAccInfoByIdCallBack)
                                                            , "Request_getAccInfoById");
    }

    /// <summary>
    /// Last link of the chain. Ad cards fill advertisementPanelInfo and chip cards fill
    /// beforeFragPanelInfo, then both open SHOW_AD_PICTURE_PANEL. Other types do nothing.
    /// </summary>
    private void getAccInfoByIdCallBack(object obj = null)
    {
        if (_cardInfo.type == GoodsType.AD_TYPE)
        {
            proxy.advertisementPanelInfo = ProtocolConvertAssistant.instance.PrizeInfo2AdvertisementPanelInfo();
            Facade.Instance.SendNotification("SHOW_AD_PICTURE_PANEL", new PicturePanelTransferData(_cardInfo.type, null));
        }
        else if (_cardInfo.type == GoodsType.CHIP_TYPE)
        {
            proxy.beforeFragPanelInfo = ProtocolConvertAssistant.instance.PrizeInfo2BeforePanelInfo();
            Facade.Instance.SendNotification("SHOW_AD_PICTURE_PANEL", new PicturePanelTransferData(_cardInfo.type, new PrizePanelTransferData(GoodsType.CHIP_TYPE, null)));
        }
    }
    
    private void doOpenCardByIdCallback(object obj = null)
    {
        if (obj != null && obj is DoOpenCardById_json)
        {
            DoOpenCardById_json OpenCardMes = obj as DoOpenCardById_json;
            // A reply that is not a DoOpenCardById_json is dropped, and so is one with code
            // "1005". Any other reply redraws the cell from the card data stored under this cardID
            // and then starts the flip.
            if (OpenCardMes.code != "1005")
            {
                UpdateItem(_selfIndex, ProtocolConvertAssistant.instance.CardData2CardInfo(_cardInfo.cardID));
                Operate_OpenCard();
            }
        }
    }

	/// <summary>
	/// Runs only while proxy.totalAwardItemNum is above zero and the card is closed: with 3 left,
	/// opening leaves 2, and at 0 nothing happens. isTurnOver is set before the animation starts,
	/// so a click during the flip already takes the opened-card branch. Only non-chip cards are
	/// removed through removeCardDataById.
	/// </summary>
	public void Operate_OpenCard()
	{
        if (proxy.totalAwardItemNum > 0 && _cardInfo != null && !_cardInfo.isTurnOver)
        {
		    _cardInfo.isTurnOver = true;
            proxy.totalAwardItemNum--;
            MainSceneDataManager.instance.recentyCardIDs.Remove(_cardInfo.cardID);
            if(_cardInfo.type != GoodsType.CHIP_TYPE)
            {
                MainSceneDataManager.instance.removeCardDataById(_cardInfo.cardID);
            }
		    updateDataDelegate(RowIndex, ColumnIndex, _cardInfo);
		    // Turns to 90 degrees. TurnHalfOver then hides the front image and turns on to 180, so
		    // at the default 0.1 s per half the full flip takes 0.2 s before UpdateTurnedOverCard
		    // runs.
		    cardFront.DORotate(new Vector3(0, 90, 0), _turnOverTime).OnComplete(TurnHalfOver);
            Facade.Instance.SendNotification("UPDATE_TREASURE_BOX_PANEL");
        }
    }
	
	void TurnHalfOver()
	{
		imgCardFront.gameObject.SetActive(false);
		cardFront.DORotate(new Vector3(0, 180, 0), _turnOverTime).OnComplete(UpdateTurnedOverCard);
	}

    /// <summary>
    /// White means complete: an ad card, or a chip card whose fragNum has reached totalNum, such as
    /// 5/5. A chip card at 3/5, any other type, or a null card gets gray.
    /// </summary>
    Color getImgFrontColor()
    {
        if (_cardInfo != null && ((_cardInfo.type == GoodsType.CHIP_TYPE && _cardInfo.fragNum >= _cardInfo.totalNum) || _cardInfo.type == GoodsType.AD_TYPE))
        {
            Color fullCardColor = Color.white;
            return fullCardColor;
        }
        else
        {
            Color notFullCardColor = Color.gray;
            return notFullCardColor;
        }
    }

	void UpdateTurnedOverCard()
	{
		cardFront.transform.gameObject.SetActive(false);
		cardBack.transform.gameObject.SetActive(true);
        imgFront.color = getImgFrontColor();
        ProtocolConvertAssistant.instance.LoadImgFormSrc(_cardInfo.showImgUrl, imgFront);
		txtDesc.text = _cardInfo.Desc;

        // fragNum 3 and totalNum 5 give "3/5". Only chip cards show this text; ad cards hide it,
        // and any other type hides the description as well.
        fragPercent = _cardInfo.fragNum.ToString();
        fragPercent += "/";
        fragPercent += _cardInfo.totalNum.ToString();
		txtPercent.text = fragPercent;
		if(_cardInfo.type == GoodsType.AD_TYPE)
		{
			txtPercent.gameObject.SetActive(false);
		}
        else if (_cardInfo.type == GoodsType.CHIP_TYPE)
		{
			txtPercent.gameObject.SetActive(true);
		}
        else
        {
            txtDesc.gameObject.SetActive(false);
            txtPercent.gameObject.SetActive(false);
        }
	}

}
