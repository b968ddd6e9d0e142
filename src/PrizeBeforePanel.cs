/*
 * Shows the details of a prize that has not been claimed yet, reading everything from the
 * `beforeFragPanelInfo` snapshot that `updatePanel` copies from `MainSceneProxy`. The panel fills
 * its labels, then runs a once-per-second countdown from the server time in the transfer data. The
 * receive-award button is enabled only while time remains and the user holds all required
 * fragments. Collapsible sections (description, records, company info, exchange modes) are built
 * on their first expand and only shown or hidden after that. After every toggle, `updateLayout`
 * restacks the visible children of `movePanel` and grows its drag collider. Button clicks go out
 * as PureMVC notifications.
 */
using System;
using System.Collections;
using Game.Common.tools;
using Assets.Scripts.Net.Protocol;
using Game.Common.tools.WWWTool;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using DG.Tweening;

/// <summary>
/// Most members read `beforeFragPanelInfo`. That field stays null until `updatePanel` runs with the
/// proxy holding data, so `InitData` or `updatePanel` must come before the user can click anything.
/// </summary>
public class PrizeBeforePanel : PanelUI_Base
{

    /// <summary>
    /// Selects which tab is current: it picks the tab button sprites in `updateTable` and which of
    /// `infoPanel` or `recordPanel` is active.
    /// </summary>
    public enum TableType
    {
        INFO_TABEL,
        RECORD_TABEL
    }

    public UIButton backBtn;
    public UILabel goodsCodeLabel;
    public UITexture qrCodeTexture;
    public UILabel prizeProvidCompanyNameLabel;
    public UILabel prizeStartTimeLabel;
    public UILabel prizeTakeNumLabel;
    public UIButton openImgBtn;

    /// <summary>
    /// Starting tab. `_Init` applies it to the sprites and panels before any data arrives.
    /// </summary>
    public TableType tableType = TableType.INFO_TABEL;
    public UIButton infoTableBtn;
    public UIButton recordTableBtn;


    public UILabel prizeNameLabel;
    public UILabel prizeValueLabel;
    public UILabel chipTotalNumLabel;
    public UIButton reportBtn;
    public UIProgressBar chipProgressBar;
    public UILabel surplusNumLabel;
    public UILabel exchangeNumLabel;
    public UILabel prizeEndTimeLabel;

    public UILabel surplusTimeLabel;

    /// <summary>
    /// Expanded state of the description section. `OnClickPrizeDesc` flips it and mirrors it into
    /// the arrow sprite and `prizeDescInfoObj`.
    /// </summary>
    private bool isDeployPrizeDesc = false;
    public UIButton prizeDescArrowBtn;
    public UILabel prizeDescLabel;
    public UIButton ShareBtn;
    public GameObject prizeDescInfoObj;

    /// <summary>
    /// Expanded state of the records section. `updateRecords` shows `recordsObj` only while this is
    /// true and record names exist.
    /// </summary>
    private bool isDeployRealTime = false;
    public UIButton realTimeBtn;
    public Transform recordStartTransform;
    public GameObject recordsObj;

    public GameObject prizeCodeObj;
    public UILabel prizeCodeLabel;

    public GameObject prizeNumInfo;


    /// <summary>
    /// Expanded state of the company section. `updateRecords` reads it alongside the records flag.
    /// </summary>
    private bool isDeployCompanyInfo = false;
    public UIButton companyInfoBtn;
    public GameObject companyInfosContainer;
    public GameObject companyInfosObj;
    public GameObject companyInfosDownLine;

    public UIButton receiveAwardBtn;

    public GameObject infoPanel;
    public GameObject recordPanel;

    /// <summary>
    /// Container whose active children `updateLayout` stacks top to bottom. It must carry a
    /// `BoxCollider`, and each stacked child a `UIWidget`.
    /// </summary>
    public Transform movePanel;
    /// <summary>
    /// Its `baseClipRegion.w` is the visible height. `updateLayout` compares it with the content
    /// height to decide whether the filler is needed.
    /// </summary>
    public UIPanel scrollView;

    //exchange mode
    private bool isDeployExchangeModeInfo = false;
    public UIButton exchangeModeBtn;
    public GameObject exchangeModeObj;
    /// <summary>
    /// Indexed by mode: 0 offline store, 1 express, 2 virtual goods. The three `init` methods and
    /// `updateExchangeMode` rely on that order.
    /// </summary>
    public GameObject[] exchangeModeArray;

    public GameObject offLineStoreDownLine;
    public GameObject expressDownLine;
    public GameObject virtualGoodDownLine;

    /// <summary>
    /// Each flag marks a mode whose rows were already built, so later expands only reactivate the
    /// mode object instead of adding duplicate rows.
    /// </summary>
    private bool isInitOffLineStoreExchange = false;
    private bool isInitExpressExchange = false;
    private bool isInitVirtualGoodExchange = false;

    /// <summary>
    /// Cached by `getCompanyInfos` and read later by the phone-row click handler, which dials zone
    /// plus number without the separators or extension.
    /// </summary>
    private string phoneZoneNo;
    private string phoneNo;
    private string extendNo;
    /// <summary>
    /// Server time in seconds, seeded from `PrizePanelTransferData.currentSevTime` and advanced by
    /// one per tick. It is compared against `GlobalUtil.GetTimeSeconds(endTime)` to get the
    /// remaining time.
    /// </summary>
    private long curTimeSecs;
    private bool isEndTimeTicking = false;

    /// <summary>
    /// Looked up from the facade on each access. The `as` cast yields null if the registered proxy
    /// has another type.
    /// </summary>
    public MainSceneProxy proxy
    {
        get
        {
            return Facade.Instance.RetrieveProxy(MainSceneProxy.NAME) as MainSceneProxy;
        } }


    /// <summary>
    /// Snapshot taken in `updatePanel`. The update methods return early when it is null, but
    /// `OnClickOpenImg`, `OnClickReport`, `OnClickRecevieAward` and `updateExchangeMode` read it
    /// without a check.
    /// </summary>
    private BeforeFragPanelInfo beforeFragPanelInfo;
    private bool isInitRecords = false;

    private bool isInitCompanyInfos = false;
    /// <summary>
    /// Cache of company rows. An empty list means not built yet, so `getCompanyInfos` fills it at
    /// most once per list instance.
    /// </summary>
    private ArrayList companyInfosList = null;

    /// <summary>
    /// Resets the description, records and company flags, but not the exchange-mode flags. It then
    /// applies the current tab and subscribes the click handlers.
    /// </summary>
    protected override void _Init()
    {
        isDeployPrizeDesc = false;
        isDeployRealTime = false;
        isInitRecords = false;
        isInitCompanyInfos = false;
        isDeployCompanyInfo = false;

        // A fresh list makes `getCompanyInfos` rebuild the company rows from the next data.
        companyInfosList = new ArrayList();

        updateTable(tableType);
        updatePanel(tableType);
        UIEventListener.Get(backBtn.gameObject).onClick += onClickBtnExit;
        UIEventListener.Get(openImgBtn.gameObject).onClick += OnClickOpenImg;
        UIEventListener.Get(infoTableBtn.gameObject).onClick += OnClickTable;
        UIEventListener.Get(recordTableBtn.gameObject).onClick += OnClickTable;
        UIEventListener.Get(reportBtn.gameObject).onClick += OnClickReport;
        UIEventListener.Get(prizeDescArrowBtn.gameObject).onClick += OnClickPrizeDesc;
        UIEventListener.Get(realTimeBtn.gameObject).onClick += OnClickRealTimeRecord;
        UIEventListener.Get(companyInfoBtn.gameObject).onClick += OnClickCompanyInfo;
        UIEventListener.Get(receiveAwardBtn.gameObject).onClick += OnClickRecevieAward;
        UIEventListener.Get(exchangeModeBtn.gameObject).onClick += OnClickExchangeMode;
        // The share button is optional, so it is wired only when assigned in the inspector.
        if (ShareBtn != null)
        {
            UIEventListener.Get(ShareBtn.gameObject).onClick += OnClickShareBtn;
        }
      
    }

    /// <summary>
    /// Entry point for the opener. It forwards to the data overload of `updatePanel`, which reloads
    /// everything from the proxy.
    /// </summary>
    public void InitData(PrizePanelTransferData data)
    {
        updatePanel(data);
    }

    /// <summary>
    /// Cleared by `_OnEnable`, so the first `_Update` after each enable runs `updateLayout` exactly
    /// once.
    /// </summary>
    private bool isUpdateLayout = false;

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

    /// <summary>
    /// Mirrors the subscriptions made in `_Init`, including the optional share button.
    /// </summary>
    protected override void _OnDestory()
    {
        UIEventListener.Get(backBtn.gameObject).onClick -= onClickBtnExit;
        UIEventListener.Get(infoTableBtn.gameObject).onClick -= OnClickTable;
        UIEventListener.Get(recordTableBtn.gameObject).onClick -= OnClickTable;
        UIEventListener.Get(reportBtn.gameObject).onClick -= OnClickReport;
        UIEventListener.Get(prizeDescArrowBtn.gameObject).onClick -= OnClickPrizeDesc;
        UIEventListener.Get(realTimeBtn.gameObject).onClick -= OnClickRealTimeRecord;
        UIEventListener.Get(companyInfoBtn.gameObject).onClick -= OnClickCompanyInfo;
        UIEventListener.Get(receiveAwardBtn.gameObject).onClick -= OnClickRecevieAward;
        UIEventListener.Get(exchangeModeBtn.gameObject).onClick -= OnClickExchangeMode;

        if (ShareBtn != null)
        {
            UIEventListener.Get(ShareBtn.gameObject).onClick -= OnClickShareBtn;
        }
    }


    private void onClickBtnExit(GameObject go)
    {
        // Passes `selfKeyName` so the receiver of the hide notification knows which panel instance
        // to close.
        Facade.Instance.SendNotification("HIDE_PRIZE_BEFORE_PANEL",selfKeyName);
    }

    private void OnClickShareBtn(GameObject go)
    {
        Facade.Instance.SendNotification("SHOW_SHARE_PANEL");
    }




    /// <summary>
    /// The order matters. The snapshot is taken first because every step reads it.
    /// `updateDifferent` seeds `curTimeSecs` before `updateInfo` starts ticking and before the
    /// button check compares against it. Layout runs last, once the sections' visibility is
    /// settled.
    /// </summary>
    public void updatePanel(PrizePanelTransferData data)
    {
        beforeFragPanelInfo = proxy.beforeFragPanelInfo;
        updateDifferent(data);
        updateQRAndPrizeProvidInfo();
        updateInfo();
        updateRecords();
        updateRecevieAwardBtn();
        updateLayout();
    }

    /// <summary>
    /// With null data, the clock and the type-specific visibility keep their previous values. The
    /// probability type shows the award button and hides the prize code. The prize type hides the
    /// button and fragment info and shows the code. Other types only set the clock.
    /// </summary>
    private void updateDifferent(PrizePanelTransferData data)
    {
        if (beforeFragPanelInfo == null)
        {
            return;
        }
        if (data != null)
        {
            curTimeSecs = data.currentSevTime;
            if(data.type == GoodsType.COMMODITY_PROBABILIT_TYPE)
            {
                receiveAwardBtn.gameObject.SetActive(true);
                prizeCodeObj.SetActive(false);
            }
            else if (data.type == GoodsType.PRIZE_TYPE)
            {
                receiveAwardBtn.gameObject.SetActive(false);
                prizeNumInfo.SetActive(false);
                prizeCodeObj.SetActive(true);
                // `as string` gives null when `data.value` holds another type, which leaves the
                // label empty.
                prizeCodeLabel.text = data.value as string;
                if (exchangeModeObj != null)
                {
                    exchangeModeObj.SetActive(true);
                }
            }
        }
    }

    private void updateQRAndPrizeProvidInfo()
    {
        if (beforeFragPanelInfo == null)
        {
            return;
        }
        goodsCodeLabel.text = "NO." + beforeFragPanelInfo.serialNumber;
        // Hands the QR URL and the target texture to the shared loader, which fills
        // `qrCodeTexture`.
        ProtocolConvertAssistant.instance.LoadImgFormSrc(beforeFragPanelInfo.qrCode, qrCodeTexture);
        prizeProvidCompanyNameLabel.text = beforeFragPanelInfo.EnterpriseName;
        prizeStartTimeLabel.text = beforeFragPanelInfo.beginTime;
        prizeTakeNumLabel.text = beforeFragPanelInfo.prizePutOutNum.ToString();
        // Resets the report button to its unclicked sprite on every refresh; only `reportCallback`
        // sets the clicked one.
        reportBtn.normalSprite = ResConfig.IMG_REPORT_NORMAL;
    }

    private void updateInfo()
    {
        if (beforeFragPanelInfo == null)
        {
            return;
        }
        prizeNameLabel.text = beforeFragPanelInfo.fragName;
        // Appends a literal `.00`, so a price of 25 shows as "25.00".
        prizeValueLabel.text = beforeFragPanelInfo.price.ToString() + ".00";
        chipTotalNumLabel.text = beforeFragPanelInfo.userFragNum + "/" + beforeFragPanelInfo.totalNum;
        // Red until the user owns enough fragments: 3/5 is red, 5/5 is white.
        chipTotalNumLabel.color = beforeFragPanelInfo.userFragNum < beforeFragPanelInfo.totalNum ? Color.red : Color.white;
        // Fill ratio of owned to required fragments, e.g. 3/5 gives 0.6. When `totalNum` is 0 it
        // uses the raw owned count instead of dividing.
        chipProgressBar.value = beforeFragPanelInfo.totalNum != 0 ? (float)beforeFragPanelInfo.userFragNum / (float)beforeFragPanelInfo.totalNum : (float)beforeFragPanelInfo.userFragNum;
        surplusNumLabel.text = beforeFragPanelInfo.fragNum.ToString();
        exchangeNumLabel.text = beforeFragPanelInfo.exchangeNum.ToString();
        prizeEndTimeLabel.text = beforeFragPanelInfo.endTime;
        prizeDescLabel.text = beforeFragPanelInfo.Desc;
        // Starts a once-per-second tick that advances the local clock and refreshes the countdown.
        // It is started once; a later updatePanel only resets the clock.
        if (!isEndTimeTicking)
        {
            isEndTimeTicking = true;
            InvokeRepeating("updateEndTime", 0, 1);
        }

    }

    /// <summary>
    /// Called by name through `InvokeRepeating`, so renaming it stops the countdown silently. The
    /// first call runs immediately and already advances the clock by one second.
    /// </summary>
    private void updateEndTime()
    {
        curTimeSecs++;
        string curSurplusTime = GlobalUtil.GetTimeGap(curTimeSecs, beforeFragPanelInfo.endTime);
        surplusTimeLabel.text = curSurplusTime;

        // Rechecked every tick so the award button turns off the moment the remaining time reaches
        // zero.
        updateRecevieAwardBtn();
    }


    private void updateRecevieAwardBtn()
    {
        if (beforeFragPanelInfo == null)
        {
            return;
        }
        // For example, with the end time 10 seconds after `curTimeSecs` and 5/5 fragments, the
        // button is enabled. Once the tick brings the gap to 0 it is disabled, and it is disabled
        // at any time while fragments are short.
        long surplusTime = GlobalUtil.GetTimeSeconds(beforeFragPanelInfo.endTime) - curTimeSecs;
        if (surplusTime <= 0 || beforeFragPanelInfo.userFragNum < beforeFragPanelInfo.totalNum)
        {
            receiveAwardBtn.isEnabled = false;
        }
        else
        {
            receiveAwardBtn.isEnabled = true;
        }
    }

    private void updateTable(TableType type)
    {
        // Each tab button shows its down sprite only when it is the selected tab.
        infoTableBtn.normalSprite = type == TableType.INFO_TABEL ? "info_down_btn" : "info_normal_btn";
        recordTableBtn.normalSprite = type == TableType.RECORD_TABEL ? "record_down_btn" : "record_normal_btn";
    }

    private void OnClickOpenImg(GameObject obj)
    {
        Facade.Instance.SendNotification("SHOW_PICTURE_PANEL", beforeFragPanelInfo.topShowTexUrl);
    }

    private void OnClickTable(GameObject obj)
    {
        // Any sender other than the info tab button counts as the record tab.
        if (ReferenceEquals(obj, infoTableBtn.gameObject))
        {
            tableType = TableType.INFO_TABEL;
        }
        else
        {
            tableType = TableType.RECORD_TABEL;
        }

        updateTable(tableType);
        // This calls the `TableType` overload, which only toggles the two panels and does not
        // reload data.
        updatePanel(tableType);
        updateLayout();
    }

    private void updatePanel(TableType type)
    {
        // Nothing is toggled unless both panels are assigned.
        if (infoPanel == null || recordPanel == null)
        {
            return;
        }
        infoPanel.SetActive(type == TableType.INFO_TABEL);
        recordPanel.SetActive(type == TableType.RECORD_TABEL);

    }


    private void OnClickReport(GameObject obj)
    {
        // Sends the report request through `MainSceneCommand`; the button changes sprite only when
        // the request invokes `reportCallback`.
        Facade.Instance.SendNotification(MainSceneCommand.NAME, new ReqDoReportPrize(beforeFragPanelInfo.prizeID, GameConfig.AppID, reportCallback), "Request_doReportPrize");
    }

    private void reportCallback(object obj)
    {
        reportBtn.normalSprite = ResConfig.IMG_REPORT_CLICKED;
    }

    private void OnClickPrizeDesc(GameObject obj)
    {
        isDeployPrizeDesc = !isDeployPrizeDesc;
        prizeDescArrowBtn.normalSprite = isDeployPrizeDesc ? ResConfig.IMG_ARROW_UP : ResConfig.IMG_ARROW_DOWN;
        prizeDescInfoObj.SetActive(isDeployPrizeDesc);

        updateLayout();
    }

    /// <summary>
    /// Walks `movePanel`'s children in order, skipping the filler. Each active child is placed at a
    /// running position, which then drops by that child's height. Example: heights 200 and 150 put
    /// the children at y 0 and y -200, with a total of 350. The collider is then resized to fit the
    /// result.
    /// </summary>
    private void updateLayout()
    {
        
        float moveContentHeight = 0f;
        float subMoveContentHeight = 0f;
        Vector3 cItemPos = Vector3.zero;
        for (int i = 0; i < movePanel.childCount; i++)
        {
            Transform childTra = movePanel.GetChild(i);
            // The filler is excluded so its own height never counts toward the content it pads.
            if (childTra == null || fillGameObj != null && childTra.name.Equals(fillGameObj.name))
            {
                continue;
            }
            if (childTra.gameObject.activeSelf)
            {
                // The stack starts at child 0's position; if child 0 is inactive, the stack starts
                // at the origin.
                if (i == 0)
                {
                    cItemPos = childTra.localPosition;
                }

                // Lets a child resize itself before its height is read, so the stacking uses the
                // fresh size.
                if (childTra.GetComponent<ItemsUpdateLayout>() != null)
                {
                    childTra.GetComponent<ItemsUpdateLayout>().UpdateLayout();
                }
                subMoveContentHeight = childTra.GetComponent<UIWidget>().localSize.y;
                moveContentHeight += subMoveContentHeight;

                childTra.localPosition = cItemPos;
                cItemPos = new Vector3(childTra.localPosition.x, childTra.localPosition.y - subMoveContentHeight, childTra.localPosition.z);

            }

        }

        BoxCollider moveBodyCollider = movePanel.GetComponent<BoxCollider>();
        Vector2 bodySize = moveBodyCollider.size;

        //move content
        Vector4 panelClipRegion = scrollView.baseClipRegion;

        // The filler is created, if needed, with the collider width and the visible height, and is
        // reset to the container origin.
        fillGameObj = getFillGameObj(movePanel, bodySize.x, panelClipRegion.w);

        // When the content is shorter than the visible region, the filler is shown so the
        // container still spans the whole view.
        if (moveContentHeight < panelClipRegion.w)
        {
            fillGameObj.gameObject.SetActive(true);
        }
        else
        {
            fillGameObj.gameObject.SetActive(false);
        }

        // The height is never below the collider's current height. The size is read from the
        // collider itself, so it does not decrease across calls.
        moveContentHeight = moveContentHeight > bodySize.y ? moveContentHeight : bodySize.y;
        // Shifts the center down by half the growth so the top edge stays fixed. Growing from 800
        // to 1000 moves the center down 100.
        moveBodyCollider.center -= new Vector3(0, (moveContentHeight - bodySize.y) / 2, 0);
        moveBodyCollider.size = new Vector2(bodySize.x, moveContentHeight);
    }

    /// <summary>
    /// Builds the record rows once, pairing `recordNames` and `recordTimes` by index. A null name
    /// skips that index along with its time, and a missing time leaves an empty time string.
    /// </summary>
    private void initRecords()
    {
        if (beforeFragPanelInfo == null)
        {
            return;
        }
        if (!isInitRecords && beforeFragPanelInfo.recordNames != null && beforeFragPanelInfo.recordNames.Length > 0)
        {
            isInitRecords = true;
            float startTransfromHeight = 0f;

            ArrayList recordInfoList = new ArrayList();

            var names = beforeFragPanelInfo.recordNames;
            var times = beforeFragPanelInfo.recordTimes;

            for (int i = 0; i < names.Length; i++)
            {
                if (names[i] == null)
                {
                    continue;
                }
                string recordName = names[i];
                string recordTime = string.Empty;
                if (times != null && i < times.Length)
                {
                    recordTime = GlobalUtil.GetTimeTransformation(times[i]);
                }
                // Every record gets the same fixed region text as its first field.
                recordInfoList.Add(new RecordItemInfo("中国", recordName, recordTime));
            }

            UIGrid recordGrid = recordStartTransform.GetComponent<UIGrid>();

            for (int i = 0; i < recordInfoList.Count; i++)
            {
                RecordItemInfo itemInfo = recordInfoList[i] as RecordItemInfo;
                // The row prefab is loaded from Resources for each row. A row that fails to
                // instantiate is skipped, so the count used below can exceed the rows shown.
                GameObject obj = NGUITools.AddChild(recordGrid.gameObject, Resources.Load("Prefabs/PanelUI/Panel/PrizeBeforePanel/recordInfo") as GameObject);
                if (obj == null)
                {
                    continue;
                }
                obj.GetComponent<RecordItem>().updateItem(itemInfo);
                recordGrid.AddChild(obj.transform);
            }

            // Height is twice the grid's vertical offset plus one cell per record, e.g. an offset
            // of -40 and 6 records of 50 give 380. The widget is only ever enlarged.
            int offSetY = Mathf.Abs((int)recordStartTransform.localPosition.y);
            startTransfromHeight = offSetY * 2 + recordInfoList.Count * recordGrid.cellHeight;
            UIWidget recordWidget = recordsObj.GetComponent<UIWidget>();
            recordWidget.height = (int)(startTransfromHeight > recordWidget.height ? startTransfromHeight : recordWidget.height);
        }
    }

    /// <summary>
    /// Builds tag/value rows in a fixed order, from the company name through to the last social
    /// account, leaving out every empty field. Once the list has entries, later calls return it
    /// unchanged.
    /// </summary>
    private ArrayList getCompanyInfos()
    {
        if (beforeFragPanelInfo == null)
        {
            return companyInfosList;
        }
        if (companyInfosList!=null && companyInfosList.Count == 0)
        {
            CompanyItemInfo info = null;
            info = string.IsNullOrEmpty(beforeFragPanelInfo.EnterpriseName) ? null : new CompanyItemInfo("企业名称", beforeFragPanelInfo.EnterpriseName);
            if (info != null)
            {
                companyInfosList.Add(info);
            }

            phoneZoneNo = beforeFragPanelInfo.phoneZoneNo;
            phoneNo = beforeFragPanelInfo.phoneNo;
            extendNo = beforeFragPanelInfo.extendNo;
            string phone = string.Empty;

            // With no zone, only the bare number is used and any extension is dropped. Zone "010",
            // number "1234" and extension "8" give "010-1234-8".
            if (string.IsNullOrEmpty(phoneZoneNo))
            {
                phone = phoneNo;
            }
            else
            {
                phone = string.IsNullOrEmpty(extendNo) ? phoneZoneNo + "-" + phoneNo : phoneZoneNo + "-" + phoneNo + "-" + extendNo;
            }

            info = string.IsNullOrEmpty(phone) ? null : new CompanyItemInfo("官方电话", phone);
            if (info != null)
            {
                companyInfosList.Add(info);
            }

            info = string.IsNullOrEmpty(beforeFragPanelInfo.contactAddress) ? null : new CompanyItemInfo("企业地址", beforeFragPanelInfo.contactAddress);
            if (info != null)
            {
                companyInfosList.Add(info);
            }

            info = string.IsNullOrEmpty(beforeFragPanelInfo.webAddress) ? null : new CompanyItemInfo("官方网站", beforeFragPanelInfo.webAddress);
            if (info != null)
            {
                companyInfosList.Add(info);
            }

            info = string.IsNullOrEmpty(beforeFragPanelInfo.email) ? null : new CompanyItemInfo("官方邮箱", beforeFragPanelInfo.email);
            if (info != null)
            {
                companyInfosList.Add(info);
            }

            info = string.IsNullOrEmpty(beforeFragPanelInfo.openNum) ? null : new CompanyItemInfo("企业公众号", beforeFragPanelInfo.openNum);
            if (info != null)
            {
                companyInfosList.Add(info);
            }

            info = string.IsNullOrEmpty(beforeFragPanelInfo.qq) ? null : new CompanyItemInfo("官方QQ", beforeFragPanelInfo.qq);
            if (info != null)
            {
                companyInfosList.Add(info);
            }

            info = string.IsNullOrEmpty(beforeFragPanelInfo.weibo) ? null : new CompanyItemInfo("官方微博", beforeFragPanelInfo.weibo);
            if (info != null)
            {
                companyInfosList.Add(info);
            }

        }

        return companyInfosList;
    }

    /// <summary>
    /// Builds the company rows once, stacking them downward from the origin. Each step drops by the
    /// row height plus a 54 gap. Heights 30 and 60 place the rows at 0 and -84 and the divider at
    /// -198.
    /// </summary>
    private void initCompanyInfo(ArrayList companyInfos)
    {
        if (beforeFragPanelInfo == null)
        {
            return;
        }
        if (!isInitCompanyInfos)
        {
            isInitCompanyInfos = true;

            Vector3 downLinePos = new Vector3(0, 54f, 0);

            int tempHeight = 0;

            Vector3 downLoacalPos = Vector3.zero;
            for (int i = 0; i < companyInfos.Count; i++)
            {
                CompanyItemInfo itemInfo = companyInfos[i] as CompanyItemInfo;
                if (itemInfo == null)
                {
                    continue;
                }
                GameObject obj = NGUITools.AddChild(companyInfosContainer, Resources.Load("Prefabs/PanelUI/Panel/PrizeBeforePanel/infoItem") as GameObject);
                if (obj == null)
                {
                    continue;
                }
                UILabel tagLabel = obj.transform.Find("TagLabel").GetComponent<UILabel>();
                UILabel contentLabel = obj.transform.Find("ContentLabel").GetComponent<UILabel>();
                if (tagLabel != null)
                {
                    tagLabel.text = itemInfo.tag;
                }
                if (contentLabel != null)
                {
                    contentLabel.text = itemInfo.content;
                }

                // The branch is picked from the tag text. The phone, email and website/social tags
                // set in `getCompanyInfos` each contain the word tested here.
                if ((tagLabel.text).Contains("电话"))
                {
                    createButtonForLabel(contentLabel,(GameObject go)=>{
                        if (go != null)
                        {
                            // Dials from the cached fields, not the label, so the shown dashes and
                            // extension are not part of the dialed string.
                            NativeManager.getInstance.OpenPhone((phoneZoneNo + phoneNo).Trim());
                        }
                    });
                }
                else if ((tagLabel.text).Contains("邮箱"))
                {

                    createButtonForLabel(contentLabel, (GameObject go) =>
                    {
                        if (go != null)
                        {
                            // The sender is the content label itself, because the button was added
                            // to the label's object.
                            NativeManager.getInstance.OpenEmail(string.Empty, string.Empty, go.GetComponent<UILabel>().text,
                                new string[] { string.Empty });
                        }
                    });
                }
                else if ((tagLabel.text).Contains("网站") || tagLabel.text.Contains("微博"))
                {
                    createButtonForLabel(contentLabel, (GameObject go) =>
                    {
                        if (go != null)
                        {
                            NativeManager.getInstance.OpenURL(go.GetComponent<UILabel>().text);
                        }
                    });
                }

                UIWidget curWidget = obj.GetComponent<UIWidget>();
                // Row height follows the label's rendered bounds, so multi-line content pushes the
                // following rows further down.
                curWidget.height = (int)contentLabel.CalculateBounds().size.y;
                obj.transform.localPosition = downLoacalPos;
                downLoacalPos = obj.transform.localPosition - (downLinePos + new Vector3(0, curWidget.height, 0));

                tempHeight += curWidget.height + (int)downLinePos.y;
            }

            if (companyInfosDownLine != null)
            {
                companyInfosDownLine.transform.localPosition = downLoacalPos;
                // Each row's gap is counted with the row; the divider adds its height and one more gap.
                tempHeight += companyInfosDownLine.GetComponent<UIWidget>().height + (int)downLinePos.y;
            }

            UIWidget companyWidget = companyInfosContainer.GetComponent<UIWidget>();
            companyWidget.height = tempHeight;
        }
    }

    /// <summary>
    /// Turns a label into a clickable element by adding a collider sized to the widget and a
    /// `UIButton`. The callback receives the label's own `GameObject`.
    /// </summary>
    private void createButtonForLabel(UILabel label, UIEventListener.VoidDelegate btnCallback)
    {
        if (label != null)
        {
            NGUITools.AddWidgetCollider(label.gameObject);
            UIButton btn = label.gameObject.AddComponent<UIButton>();
            if (btn != null)
            {
                UIEventListener.Get(btn.gameObject).onClick += btnCallback;
            }
        }
    }

    /// <summary>
    /// Handles both the records and the company sections: visibility is set on every call, and each
    /// section is built on its first expand.
    /// </summary>
    private void updateRecords() 
    {
        if (beforeFragPanelInfo == null)
        {
            return;
        }
        if (beforeFragPanelInfo.recordNames != null && beforeFragPanelInfo.recordNames.Length > 0 && isDeployRealTime)
        {
            recordsObj.SetActive(true);
            initRecords();
        }
        else
        {
            recordsObj.SetActive(false);
        }

        // Runs even while collapsed, so the phone fields used by the dial handler get cached.
        ArrayList infos = getCompanyInfos();
        if (infos!=null && infos.Count > 0 && isDeployCompanyInfo)
        {
            companyInfosObj.SetActive(true);
            initCompanyInfo(infos);
        }
        else
        {
            companyInfosObj.SetActive(false);
        }
    }


    private Transform fillGameObj;
    /// <summary>
    /// Reuses a child named `fillObj` if the container already has one. Otherwise it creates a
    /// widget of the given size with that name, so later lookups find it.
    /// </summary>
    private Transform getFillGameObj(Transform parentTra, float w, float h)
    {
        if (fillGameObj == null)
        {
            fillGameObj = parentTra.Find("fillObj");
        }
        if (fillGameObj == null)
        {
            //fill object
            GameObject fillObjGameObj = NGUITools.AddChild(parentTra.gameObject);
            UIWidget fillWidget = fillObjGameObj.AddComponent<UIWidget>();
            fillWidget.width = (int)w;
            fillWidget.height = (int)h;
            fillObjGameObj.transform.localPosition = Vector3.zero;
            fillObjGameObj.name = "fillObj";

            fillGameObj = fillObjGameObj.transform;
        }

        // The filler is moved back to the container origin on every call.
        fillGameObj.transform.localPosition = Vector3.zero;
        return fillGameObj;
    }


    private void OnClickRealTimeRecord(GameObject obj)
    {
        // Toggles the records section, then refreshes the sections and the layout so the stack
        // closes or opens the gap.
        isDeployRealTime = !isDeployRealTime;
        realTimeBtn.normalSprite = isDeployRealTime ? "arrow_up" : "arrow_down";

        updateRecords();

        updateLayout();
    }

    private void OnClickCompanyInfo(GameObject obj)
    {
        isDeployCompanyInfo = !isDeployCompanyInfo;
        companyInfoBtn.normalSprite = isDeployCompanyInfo ? "arrow_up" : "arrow_down";

        updateRecords();

        updateLayout();
    }

    /// <summary>
    /// Stores the prize ID on the proxy's shared award message, creating it if absent, before
    /// asking for the award panel.
    /// </summary>
    private void OnClickRecevieAward(GameObject obj)
    {
        if (proxy.awardMsgUp == null)
        {
            proxy.awardMsgUp = new AwardMsgUp();
        }
        proxy.awardMsgUp.prizeId = beforeFragPanelInfo.prizeID;
        Facade.Instance.SendNotification("SHOW_GETAWARD_PANEL");

    }

    private void OnClickExchangeMode(GameObject obj)
    {
        isDeployExchangeModeInfo = !isDeployExchangeModeInfo;
        exchangeModeBtn.normalSprite = isDeployExchangeModeInfo ? "arrow_up" : "arrow_down";
        updateExchangeMode();

        updateLayout();
    }


    /// <summary>
    /// Expanding builds or shows each mode that has entries; a mode without entries keeps its
    /// previous active state. Collapsing hides all of `exchangeModeArray`.
    /// </summary>
    private void updateExchangeMode()
    {
        if (exchangeModeArray != null && exchangeModeArray.Length > 0 && isDeployExchangeModeInfo)
        {

            if (beforeFragPanelInfo.physicalStoreExchange != null && beforeFragPanelInfo.physicalStoreExchange.Length>0)
            {
                initOffLineStoreExchangeMode();
            }


            if (beforeFragPanelInfo.expressExchange != null && beforeFragPanelInfo.expressExchange.Length > 0)
            {
                initExpressExchangeMode();
            }

            if (beforeFragPanelInfo.virtualExchange != null && beforeFragPanelInfo.virtualExchange.Length > 0)
            {
                initVirtualGoodExchangeMode();
            }
        }
        else
        {
            for (int i = 0; i < exchangeModeArray.Length; i++)
            {
                exchangeModeArray[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Stacks rows like `initCompanyInfo`, but starts at -148 below the container's top. It adds to
    /// the container's existing height instead of replacing it. Two rows of height 30 with a
    /// divider of 2 add 84 + 84 + 56 = 224.
    /// </summary>
    private void initExchangeMode(System.Collections.Generic.List<CompanyItemInfo> itemInfos,GameObject container,GameObject downLine)
    {
        if (itemInfos == null || itemInfos.Count <= 0)
        {
            return;
        }

        Vector3 downLinePos = new Vector3(0, 54f, 0);

        int tempHeight = 0;

        Vector3 downLoacalPos = new Vector3(0, -148f, 0);
        foreach (CompanyItemInfo itemInfo in itemInfos)
        {
            if (itemInfo == null)
            {
                continue;
            }
            GameObject itemObj = NGUITools.AddChild(container, Resources.Load("Prefabs/PanelUI/Panel/PrizeBeforePanel/infoItem") as GameObject);
            if (itemObj == null)
            {
                continue;
            }
            UILabel tagLabel = itemObj.transform.Find("TagLabel").GetComponent<UILabel>();
            UILabel contentLabel = itemObj.transform.Find("ContentLabel").GetComponent<UILabel>();
            if (tagLabel != null)
            {
                tagLabel.text = itemInfo.tag;
            }
            if (contentLabel != null)
            {
                contentLabel.text = itemInfo.content;
            }

            UIWidget curWidget = itemObj.GetComponent<UIWidget>();
            curWidget.height = (int)contentLabel.CalculateBounds().size.y;
            itemObj.transform.localPosition = downLoacalPos;
            downLoacalPos = itemObj.transform.localPosition - (downLinePos + new Vector3(0, curWidget.height, 0));

            // As with the company rows, each item here adds its gap of 54 to the height.
            tempHeight += curWidget.height + (int)downLinePos.y;
        }
        if (downLine != null)
        {
            downLine.transform.localPosition = downLoacalPos;
            tempHeight += downLine.GetComponent<UIWidget>().height+ (int)downLinePos.y;
        }

        UIWidget companyWidget = container.GetComponent<UIWidget>();
        companyWidget.height += tempHeight;
    }


    private void initOffLineStoreExchangeMode()
    {
        // The flag is set before building, so only the first expand builds rows; every later one
        // just reactivates mode 0.
        if (!isInitOffLineStoreExchange)
        {
            isInitOffLineStoreExchange = true;
        }
        else
        {
            exchangeModeArray[0].SetActive(true);
            return;
        }
        System.Collections.Generic.List<CompanyItemInfo> infos = new System.Collections.Generic.List<CompanyItemInfo>();
        for (int i = 0; i < beforeFragPanelInfo.physicalStoreExchange.Length; i++)
        {
            // One row per offline store, showing its address.
            CompanyItemInfo info = new CompanyItemInfo("详细地址", beforeFragPanelInfo.physicalStoreExchange[i].address);
            if (info != null)
            {
                infos.Add(info);
            }
        }

        initExchangeMode(infos, exchangeModeArray[0], offLineStoreDownLine);


        exchangeModeArray[0].SetActive(true);
    }


    private void initExpressExchangeMode()
    {
        // Same build-once pattern as the offline store, for index 1.
        if (!isInitExpressExchange)
        {
            isInitExpressExchange = true;
        }
        else
        {
            exchangeModeArray[1].SetActive(true);
            return;
        }

        System.Collections.Generic.List<CompanyItemInfo> infos = new System.Collections.Generic.List<CompanyItemInfo>();
        for (int i = 0; i < beforeFragPanelInfo.expressExchange.Length; i++)
        {
            // One row per express entry, showing its address.
            CompanyItemInfo info = new CompanyItemInfo("详细地址", beforeFragPanelInfo.expressExchange[i].address);
            if (info != null)
            {
                infos.Add(info);
            }
        }

        initExchangeMode(infos, exchangeModeArray[1], expressDownLine);

        exchangeModeArray[1].SetActive(true);
    }

    private void initVirtualGoodExchangeMode()
    {

        // Same build-once pattern, for index 2.
        if (!isInitVirtualGoodExchange)
        {
            isInitVirtualGoodExchange = true;
        }
        else
        {
            exchangeModeArray[2].SetActive(true);
            return;
        }

        System.Collections.Generic.List<CompanyItemInfo> infos = new System.Collections.Generic.List<CompanyItemInfo>();
        for (int i = 0; i < beforeFragPanelInfo.virtualExchange.Length; i++)
        {
            // Virtual goods list an email address per entry instead of a postal address.
            CompanyItemInfo info = new CompanyItemInfo("邮箱地址", beforeFragPanelInfo.virtualExchange[i].email);
            if (info != null)
            {
                infos.Add(info);
            }
        }

        initExchangeMode(infos, exchangeModeArray[2], virtualGoodDownLine);

        exchangeModeArray[2].SetActive(true);

    }


    // 关闭 UIPanel
    public void CloseSelf()
    {
        // Drops the panel's texture reference, then reports the close under `selfKeyName` through
        // the base-class callback.
        qrCodeTexture = null;
        call_back_closeSelf(selfKeyName);
    }
}
