/*
 * Runs the dungeon selection screen: chapter buttons switch which sand-table panel is shown, each
 * panel's dungeon buttons open a start panel for the chosen dungeon, and a chapter-award button
 * asks the server for the chapter reward. DungeonsMediator sends _Init once and _Opened on each
 * show. _Init reads progress and chapter data from DungeonDataManager, subscribes to EventManager
 * progress, award-result and level-passed events, and starts every DungeonMainLevel. curChapterNum
 * is 0-based here while DungeonDataManager counts chapters from 1, so calls pass curChapterNum +
 * 1.
 */
using UnityEngine;
using System.Collections.Generic;

using PureMVC.Interfaces;
using PureMVC.Patterns;
using ZALMERIOEngine;
using ZALMERIOEngine.Managers.Helper;
using ZALMERIOEngine.Managers;
using Debug = ZALMERIOEngine.Log.Logger;
using NetAS;
using NetProtocol;
using Config;


public class DungeonsView : MonoBehaviour
{
	#region UI vars

	#region main panel
	public GameObject mainPanel;
    #endregion
    #region panel star
    //panel start
    public GameObject starPanel;
    #endregion

    //章节数据
    private int chapterNum_max;

    /// <summary>
    /// curChapterNum indexes chapterBtnList, chapterSandPannels and sandPannelTitles alike.
    /// currentLVDungeonID is read by each DungeonMainLevel to decide which of its buttons stay
    /// visible.
    /// </summary>
    public int curChapterNum;
    public int currentLVDungeonID;


    //沙盘关卡面板
    public DungeonMainLevel[] chapterSandPannels;
    //章节按钮list
    public List<UIButton> chapterBtnList;

    //挑战模式要展示副本开始卷轴面板
    public bool inChallengeMode;
    /// <summary>
    /// Set by DungeonMainLevel.ButtonOnClick before the start panel opens; OnEnterDungeons sends
    /// this ID.
    /// </summary>
    public int dungeonsSelectedID;
    public string dungeonsSelectedSceneName = string.Empty;

    public UIImageButton getChapterAware;
    public UISprite sp_gotChapterAware;
    //当前章节是否通关
    private bool passedCurChapter;
    /// <summary>
    /// Blocks a second chapter-award request until ProcessChapterAwareGetIsSuc receives the result.
    /// </summary>
    public bool sw_allowReqAware = true;

    public UILabel tryTimesLB;
    public UILabel maxTimesLB;
    public UILabel curDestTimesLB;
    public int curDestTimes;
    public UILabel maxDestTimesLB;
    public int maxDestTimes;

    public GameObject dungeonProTip;

    public List<UISprite> lvAwareIcoList;
    public UILabel lvNameLB;
    public UILabel lvPassCondition;
    public List<UISprite> chapterAwareIcoList;
    public List<UISprite> chapterAwareIcoListVip;

    public UISprite sandPannelSprite;
    public string[] sandPannelTitles;

    public GameObject Btn_quitFB;
	#endregion

	#region functions

	private void _Init()
	{
		//可能存在本地数据， 得到副本进度并刷新显示    
		FlushCurDungeonProgress();

		//add obs
        EventManager.instance.AddEventListener(EventManager.instance, DungeonsNotes.Dung_Pro_Update, FlushCurDungeonProgress);
        EventManager.instance.AddEventListener(EventManager.instance, DungeonsNotes.Dung_chaAwareGet_isSuc, ProcessChapterAwareGetIsSuc);

        EventManager.instance.AddEventListener(EventManager.instance, DungeonsNotes.Dung_enteredLVPass, ShowQuitBtnWhenCompleted);

        mainPanel.gameObject.SetActive(true);
        // Chapter buttons at index chapterNum_max and above are disabled by InitChapterBtnState.
        chapterNum_max = DungeonDataManager.instance.GetMaxChapter();

        //取玩家当前副本进度
        currentLVDungeonID = DungeonDataManager.instance.GetCurrentActiveDungeonID();
        Debug.Log("currentLVDungeonID in view init:" + currentLVDungeonID);

        //开始界面
        dungeonsSelectedID = currentLVDungeonID;

        //沙盘所有章节脚本初始化
        for (int i = 0; i < chapterSandPannels.Length; i++)
        {
            // currentLVDungeonID must be set before this loop, since SelfStart reads it to pick
            // the visible buttons. Each panel also needs this view two transform levels above it.
            DungeonMainLevel scir_DungLV = chapterSandPannels[i].gameObject.GetComponent<DungeonMainLevel>();
            scir_DungLV.SelfStart();
        }

        //挑战副本剧场面板
        starPanel.SetActive(false);
        //副本import提示
        dungeonProTip.SetActive(false);

        //章节按钮初始化
        AddOnClickListen_ChapterBtns();

        InitChapterBtnState();

        //刷新当前沙盘场景
        ShowChapterSandMap(0);
        // The screen opens on chapter index 0, showing its sand panel and its title sprite.
        sandPannelSprite.spriteName = sandPannelTitles[0];


        tryTimesLB.text = DungeonDataManager.instance.daily_times.ToString();
        maxTimesLB.text = DungeonDataManager.instance.roleEnterMaxTimes.ToString();

        //章节奖励显示
        ShowGotChapterAwareState();

        ShowCurChapterPanelAwareInfos();

        Btn_quitFB.SetActive(false);
    }
    /// <summary>
    /// 刷新副本进度
    /// </summary>
    private void FlushCurDungeonProgress(params object[] args)
    {
        // The params signature lets this serve both as the Dung_Pro_Update handler and as a direct
        // call. It copies allCurMonNum and allMaxMonNum into the fields and their labels.
        curDestTimes = DungeonDataManager.instance.allCurMonNum;
        curDestTimesLB.text = curDestTimes.ToString();
        maxDestTimes = DungeonDataManager.instance.allMaxMonNum;
        maxDestTimesLB.text = maxDestTimes.ToString();
    }

    private void ProcessChapterAwareGetIsSuc(params object[] args)
    {
        // The result code arrives as a byte in args[0]: 0 redraws the award state and reopens
        // requests, 1 only reopens requests, and any other code keeps requests blocked.
        if ((byte)args[0] == 0)
        {
            ShowGotChapterAwareState();
            sw_allowReqAware = true;
        }
        else if((byte)args[0] == 1)
        {
            sw_allowReqAware = true;
        }
    }

    //副本通关之后显示退出副本按钮
    private void ShowQuitBtnWhenCompleted(params object[] args)
    {
        // Detaching the quit button from its parent puts it at the scene root; OnQuitDungeons puts
        // it back under mainPanel.
        Btn_quitFB.transform.parent = null;
        Btn_quitFB.SetActive(true);
    }

    //初始化每个章节按钮状态
    private void InitChapterBtnState()
    {
        // Example: with chapterNum_max 3 and five buttons, indices 0 to 2 are enabled and 3 and 4
        // are disabled.
        for (int i = 0; i < chapterBtnList.Count; i++)
        {
            //遍历获取当前角色的可选择章节
            if (i < chapterNum_max)
            {
                chapterBtnList[i].isEnabled = true;
            }
            else
            {
                chapterBtnList[i].isEnabled = false;
            }
        }
    }

    private void AddOnClickListen_ChapterBtns()
    {
        for (int i = 0; i < chapterBtnList.Count; i++)
        {
            UIEventListener.Get(chapterBtnList[i].gameObject).onClick += OnClick_ChapterBtn;
        }
    }

    private void OnClick_ChapterBtn(GameObject go)
    {
        // FindIndex gives the clicked button's position. That index also picks the sand panel and
        // the title, so the three lists must be in the same order.
        curChapterNum = chapterBtnList.FindIndex(btn => btn.gameObject == go);
        ShowChapterSandMap(curChapterNum);
        ShowGotChapterAwareState();
        ShowCurChapterPanelAwareInfos();
        sandPannelSprite.spriteName = sandPannelTitles[curChapterNum];
    }

    /// <summary>
    /// 展示当前章节奖励领取状态
    /// </summary>
    private void ShowGotChapterAwareState()
    {
        // The states are handled as follows: 1 shows the claim button disabled, 2 shows it
        // enabled, and 3 hides it and shows sp_gotChapterAware instead. Other values leave the
        // widgets unchanged.
        switch (DungeonDataManager.instance.GetDungeonAwareInfoStateByChapterNum(curChapterNum + 1))
        {

            //====不能领取===
            case 1:
                sp_gotChapterAware.enabled = false;
                getChapterAware.gameObject.SetActive(true);
                getChapterAware.isEnabled = false;
                break;
            case 2:
                sp_gotChapterAware.enabled = false;
                getChapterAware.gameObject.SetActive(true);
                getChapterAware.isEnabled = true;
                break;
            case 3:
                sp_gotChapterAware.enabled = true;
                getChapterAware.gameObject.SetActive(false);
                getChapterAware.isEnabled = false;
                break;
        }
    }

    /// <summary>
    /// 展示当前章节沙盘
    /// </summary>
    private void ShowChapterSandMap(int chaNum)
    {
        // While the start panel is open (challenge mode), chapter switches leave the panels as
        // they are; otherwise only panel chaNum is active.
        if (!inChallengeMode)
        {
            for (int i = 0; i < chapterSandPannels.Length; i++)
            {
                if (i == chaNum)
                {
                    chapterSandPannels[i].gameObject.SetActive(true);
                }
                else
                {
                    chapterSandPannels[i].gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// 准备挑战LV
    /// </summary>
    public void ReadyToChallegeLV()
    {
        // The flag stays set until OnCloseStartPanel clears it.
        inChallengeMode = true;
        OnOpenStartPanel();
    }

    /// <summary>
    /// 进入副本
    /// </summary>
    public void OnEnterDungeons()
    {
        // The tip is moved out of mainPanel to the view's parent and given a fixed scale and
        // position; OnQuitDungeons moves it back.
        dungeonProTip.transform.parent = transform.parent;
        dungeonProTip.SetActive(true);

        dungeonProTip.transform.localScale = new Vector3(416.9788f, 416.9788f, 1);

        dungeonProTip.transform.localPosition = new Vector3(0.6516113f, -108.7473f, 0);
        OnClosePanel();

        Debug.Log("dungeonsSelectedID.ToString():" + dungeonsSelectedID.ToString());

        // The ID goes as a string body with type DUNGEONS_ENTER; DungeonsProxy.EnterDungeons
        // parses it back into an int.
        PureMVC.Patterns.Facade.Instance.SendNotification(DungeonsCommand.NAME, dungeonsSelectedID.ToString(), DungeonsNotes.DUNGEONS_ENTER);
    }

    /// <summary>
    /// 退出副本
    /// </summary>
    public void OnQuitDungeons()
    {
        // Reattaching both objects under mainPanel before hiding them reverses the moves made by
        // OnEnterDungeons and ShowQuitBtnWhenCompleted.
        Btn_quitFB.transform.parent = mainPanel.transform;
        Btn_quitFB.SetActive(false);

        dungeonProTip.transform.parent = mainPanel.transform;
        dungeonProTip.SetActive(false);

        PureMVC.Patterns.Facade.Instance.SendNotification(DungeonsCommand.NAME, null, DungeonsNotes.DUNGEONS_QUIT);
    }

    public void OnClosePanel()
    {
        // Sends the same show-panel notification the mediator handles. Since _Init has already
        // run, that only sends _Opened again.
        PureMVC.Patterns.Facade.Instance.SendNotification(DungeonsNotes.DUNGEONS_SHOW_PANEL);
    }
	private void _Opened()
	{

	}
    public void OnCloseStartPanel()
    {
        inChallengeMode = false;
        starPanel.SetActive(false);
        // Relies on a dungeon button of the current chapter's panel having been clicked, so that
        // the panel has an arrow to re-enable.
        chapterSandPannels[curChapterNum].GetComponent<DungeonMainLevel>().ReActiveCurBtn();
    }

    /// <summary>
    /// 打开LV场景背景
    /// </summary>
    public void OnOpenStartPanel()
    {
        // Fills the start panel from dungeonsSelectedID and dungeonsSelectedSceneName, which
        // ButtonOnClick sets before calling ReadyToChallegeLV.
        starPanel.SetActive(true);
        lvNameLB.text = dungeonsSelectedSceneName;

        //通关条件描述信息
        lvPassCondition.text = DungeonDataManager.instance.GetDungeonPassConditionDescribe(dungeonsSelectedID);

        //副本通关奖励列表
        List<int> awareIDs = DungeonDataManager.instance.GetDungeonPassAwareListByID(dungeonsSelectedID);
        for (int i = 0; i < lvAwareIcoList.Count; i++)
        {
            lvAwareIcoList[i].spriteName = string.Empty;
        }
    }
	#endregion
    /// <summary>
    /// 处理获取已通关章节奖励按钮响应
    /// </summary>
    public void RespondBtn_getChapterPassedAware()
    {
        if (sw_allowReqAware)
        {
            sw_allowReqAware = false;
            // Sends the 1-based chapter as a boxed int; DungeonsCommand casts the body back with
            // (int).
            PureMVC.Patterns.Facade.Instance.SendNotification(DungeonsCommand.NAME, (curChapterNum + 1), DungeonsNotes.DUNGEONS_RequestChapterAwareInfo);
        }
    }

    private void ShowCurChapterPanelAwareInfos()
    {
        // Icons are positional. First every normal and VIP icon and its count label is blanked,
        // then reward i fills icon i.
        DungeonMainLineAward ware = DungeonDataManager.instance.GetChapterAwareListByChapterNum(curChapterNum + 1);
        List<AwardItem> normalItems = ware.normalAwardItems;
        List<AwardValue> normalValues = ware.normalAwardValues;

        List<AwardItem> vipItems = ware.vipAwardItems;
        List<AwardValue> vipValues = ware.vipAwardValues;

        //先全置空
        for (int i = 0; i < chapterAwareIcoList.Count; i++)
        {
            chapterAwareIcoList[i].spriteName = string.Empty;
            // The count label is the first UILabel under the icon's parent, found by
            // GetComponentInChildren.
            UILabel childNumLB = chapterAwareIcoList[i].transform.parent.GetComponentInChildren<UILabel>();
            if (childNumLB != null)
            {
                childNumLB.text = string.Empty;
            }
        }
        for (int i = 0; i < chapterAwareIcoListVip.Count; i++)
        {
            chapterAwareIcoListVip[i].spriteName = string.Empty;
            UILabel childNumLB = chapterAwareIcoListVip[i].transform.parent.GetComponentInChildren<UILabel>();
            if (childNumLB != null)
            {
                childNumLB.text = string.Empty;
            }
        }

        //非vip奖励
        for (int i = 0; i < normalItems.Count; i++)
        {
            // Rewards beyond the icon count are dropped. A zero-count reward leaves its slot blank
            // while later rewards still fill their own slots.
            if (i < chapterAwareIcoList.Count)
            {
                if (normalItems[i].count != 0)
                {
                    chapterAwareIcoList[i].spriteName = normalItems[i].itemId.ToString();
                    //赋值数值
                    UILabel childNumLB = chapterAwareIcoList[i].transform.parent.GetComponentInChildren<UILabel>();
                    if (childNumLB != null)
                    {
                        // Example: itemId 205 with count 3 shows sprite "205" and label "x3".
                        childNumLB.text = "x" + normalItems[i].count.ToString();
                    }
                }
            }
        }

        //vip奖励
        for (int i = 0; i < vipItems.Count; i++)
        {
            if (i < chapterAwareIcoListVip.Count)
            {
                if (vipItems[i].count != 0)
                {
                    // VIP rewards follow the same rules into chapterAwareIcoListVip.
                    chapterAwareIcoListVip[i].spriteName = vipItems[i].itemId.ToString();
                    //赋值数值
                    UILabel childNumLB = chapterAwareIcoListVip[i].transform.parent.GetComponentInChildren<UILabel>();
                    if (childNumLB != null)
                    {
                        childNumLB.text = "x" + vipItems[i].count.ToString();
                    }
                }
            }
        }

    }
}
