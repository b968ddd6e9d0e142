/*
 * Runs automatic star fetching in the main scene. A polling coroutine waits for login and a
 * positive interval, credits the cards earned while the game was closed, then starts an
 * enterAutoFetchTime countdown. After the countdown, a run counts whole intervals since its start,
 * up to maxStarAmount. It uses a pooled star baby that chases meteors, or counts alone while a UI
 * panel is shown. A screen tap restarts the countdown or ends the run, and ending credits the net
 * count to proxy.gainedCardAmount and PlayerPrefs. Quitting saves the run's state for the next
 * login.
 */
using UnityEngine;
using DG.Tweening;
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using ZALMERIOEngine.Managers;
using System.Collections;
using Managers.ModuleData;
using PureMVC.Patterns;
using QTFramework;
using Assets.Scripts.Net.Protocol;
using Game.Common.tools.WWWTool;
using System.Collections.Generic;
using CinderellaTools;
using JsonFx;
public class StarBabyControl : MonoBehaviour {

    private Task_coroutine tc_enterAutoFetchStar;
    private Task_coroutine tc_autoFetchStar;
    private int maxStarAmount = 100;//自动摘取最大数量 100
    private float enterAutoFetchTime = 5;//默认为5秒，创建倒计时的间隔，进入自动摘星冷却倒计时
    bool sw_allowAutoFetchStar = false;//是否允许自动摘星
    MainSceneView ins_MainSceneView;
    public Vector3 starBabyLocalBornPos = Vector3.zero;//正常或异常结束游戏，重新登录进入游戏，继续出生处
    /// <summary>
    /// Seconds per fetched star, copied from starBabyZaiXingIntervalTime. GetAutoFetchedAmount
    /// divides by it, and the start loop goes on only once it is above zero.
    /// </summary>
    float autoFetchTime = 0;
    /// <summary>
    /// Recomputed from elapsed time on every tick instead of incremented, so a late tick loses no
    /// intervals.
    /// </summary>
    int fetchedStarsNum = 0;
    float starBabyFetchedRate = 1.0f;
    /// <summary>
    /// Raised by StarBodyZaiXing for each meteor caught. It is subtracted whenever a run's count is
    /// credited.
    /// </summary>
    public int createdCardNum = 0;
    /// <summary>
    /// Start of the current run. Tick counts and the quit stamp are measured from this time.
    /// </summary>
    DateTime dt_beganAutoFetch = new DateTime();
    public MainSceneProxy proxy
    {
        get
        {
            return Facade.Instance.RetrieveProxy(MainSceneProxy.NAME) as MainSceneProxy;
        }
    }
    GameObject starBaby;
    public GameObject starBabyCube;
    public GameObject starBabyPos1;
    public GameObject starBabyPos2;
    public GameObject starBabyPos3;
    void Start () {
        starBabyLocalBornPos = new Vector3(-3f, 0f, 13f);
        EventManager.instance.AddEventListener(EventManager.instance, "ClickLiberty_oneClick", OnOneClicked);
        ins_MainSceneView = Scene.Instance.uiRoot2D.GetComponent<MainSceneView>();
        // The polling task is not kept in a field. It finishes by itself once auto fetching is
        // allowed.
        new Task_coroutine(SetReadyToEnterAutoTetchSign());
    }
    /// <summary>
    /// 退出时记录 自动摘星分别记录
    /// </summary>
    void ShowGettedCardNumFromQuitToNow()
    {
        int _gainedStarAmount = 0;
        int _createdCardNum = 0;
        string timeString = PlayerPrefs.GetString("autoFetchTime");
        _gainedStarAmount = PlayerPrefs.GetInt("fetchedStarsNum");//自动摘星记录
        _createdCardNum = PlayerPrefs.GetInt("createdCardNum");//主动点击创建卡片记录
        // With no saved stamp, nothing is shown or credited. The result is capped, so a long
        // absence gives 100. Only the fetched count is cleared afterwards; the stamp and
        // createdCardNum stay until the next quit rewrites them.
        if (!string.IsNullOrEmpty(timeString))
        {
            DateTime dt = DateTime.ParseExact(timeString, "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
            // Time since the stamp (about the quit) divided by the interval. Example: 600 s away
            // with a 6 s interval adds 100.
            _gainedStarAmount += GetAutoFetchedAmount(DateTime.Now - dt);//星仔自动摘星
            _gainedStarAmount -= _createdCardNum;//如果单击屏幕创建了新卡片，忽略卡片払请
            if (_gainedStarAmount > maxStarAmount)
            {
                _gainedStarAmount = maxStarAmount;
            }
            ShowAutoFetchStarOverPlane(_gainedStarAmount);//显示 是否 获得卡片
            PlayerPrefs.SetInt("fetchedStarsNum", 0);//清零
        }
    }
    /// <summary>
    /// The flag becomes true in the same frame in which ReadyToEnteredAutoFetch creates
    /// tc_enterAutoFetchStar. Any later tap that passes the flag check therefore finds that task
    /// set.
    /// </summary>
    IEnumerator SetReadyToEnterAutoTetchSign()
    {
        while (!sw_allowAutoFetchStar)
        {
            yield return new WaitForSeconds(1.0f);
            if (GameConfig.inkeepLogined)
            {
                autoFetchTime = MainSceneDataManager.instance.starBabyZaiXingIntervalTime;
                if (autoFetchTime > 0)
                {
                    sw_allowAutoFetchStar = true;
                }
            }
        }
        ShowGettedCardNumFromQuitToNow();
        ReadyToEnteredAutoFetch();
    }

    void OnDestroy()
    {
        EventManager.instance.RemoveEventListener(EventManager.instance, "ClickLiberty_oneClick", OnOneClicked);
    }
    
    /// <summary>
    /// Each loop pass waits one interval and then recounts. At 6 s per star the count reaches 100
    /// after 600 s, and the run ends through StopAutoFetchStar.
    /// </summary>
    IEnumerator Courtine_FetcherStar()
    {
        while (fetchedStarsNum < maxStarAmount)
        {
            yield return new WaitForSeconds(autoFetchTime);
            if (!ins_MainSceneView.isInUIShow)
            {
                BabyFetchStar();
            }
            else
            {
                SystemFetchStar();
            }
        }
        StopAutoFetchStar();
    }
    GameObject gObj_autoFecthMeteroOver;
    GameObject gObj_autoFecthMeteroBegin;
    /// <summary>
    /// The counts and start time are reset before the first tick, so that tick counts 0.
    /// </summary>
    IEnumerator Courtine_EnterAutoFetcherStar()
    {
        yield return new WaitForSeconds(enterAutoFetchTime);
        fetchedStarsNum = 0;
        createdCardNum = 0;
        dt_beganAutoFetch = DateTime.Now;
        if (!ins_MainSceneView.isInUIShow)
        {
            BabyFetchStar();
        }
        else
        {
            SystemFetchStar();
        }
        tc_autoFetchStar = new Task_coroutine(Courtine_FetcherStar());
    }
    void BabyFetchStar()
    {
        if (!ins_MainSceneView.isInUIShow)
        {
            // Only one star baby exists at a time, parented under starBabyCube. Its arrival tip
            // appears only when it is created, and none is spawned while a UI panel is shown.
            if (starBaby == null)
            {
                Vector3 bornWorldPos = Camera.main.transform.TransformPoint(starBabyLocalBornPos);
                starBaby = Pool.Get(ResConfig.StarBaby, Vector3.zero, Quaternion.identity, starBabyCube.transform);
                gObj_autoFecthMeteroBegin = PanelUIManager.instance.ShowUIPanel("Prefabs/PanelUI/Pop_TipUI/NormalInfo/PopPanel_SureTip");
                gObj_autoFecthMeteroBegin.GetComponent<TipBoard_sure>().str_tipInfo = "星仔出现，将帮助你自动摘星！";
            }
        }
        fetchedStarsNum = GetAutoFetchedAmount(DateTime.Now - dt_beganAutoFetch);//这样写保证 自动摘星是密集 摘取
        // On each tick the chaser gets this controller as its owner and is sent after a fresh
        // meteor.
        StarBodyZaiXing sbz = starBaby.GetComponent<StarBodyZaiXing>();
        if (sbz != null)
        {
            sbz.scri_StarBabyControl = this;
            sbz.StartZaiXing();
        }
    }
    /// <summary>
    /// 系统自动摘星
    /// </summary>
    void SystemFetchStar()
    {
        fetchedStarsNum = GetAutoFetchedAmount(DateTime.Now - dt_beganAutoFetch);//这样写保证 自动摘星是密集 摘取
    }
    /// <summary>
    /// Acts only on a running run. It stops the task, removes the star baby unless a UI panel is
    /// shown, and shows the total; the tip's confirm button starts a new countdown. The credit
    /// excludes caught meteors: 40 counted and 12 caught add 28, though the tip shows 40.
    /// </summary>
    void StopAutoFetchStar()
    {
        if (tc_autoFetchStar != null && tc_autoFetchStar.Running)
        {
            tc_autoFetchStar.Stop();
            if (!ins_MainSceneView.isInUIShow)
            {
                if (starBaby)
                {
                    Destroy(starBaby);
                }
            }
            GameObject gObj_usr_guide = PanelUIManager.instance.ShowUIPanel("Prefabs/PanelUI/Pop_TipUI/NormalInfo/PopPanel_SureTip");
            gObj_usr_guide.GetComponent<TipBoard_sure>().str_tipInfo = "自动摘星结束，获得流星卡片:" + fetchedStarsNum.ToString();
            gObj_usr_guide.GetComponent<TipBoard_sure>().Action_OnClick_btn_sure = ReadyToEnteredAutoFetch;
            proxy.gainedCardAmount += fetchedStarsNum;
            proxy.gainedCardAmount -= createdCardNum;
            PlayerPrefs.SetInt("pf_gainedCardAmount", proxy.gainedCardAmount);//这是真正的 设置未查看的卡片信息
        }
    }
    /// <summary>
    /// Used for the offline credit, which already has the created cards subtracted, so the amount
    /// is added as it is.
    /// </summary>
    void ShowAutoFetchStarOverPlane(int gettedCardNum)
    {
        gObj_autoFecthMeteroOver = PanelUIManager.instance.ShowUIPanel("Prefabs/PanelUI/Pop_TipUI/NormalInfo/PopPanel_SureTip");
        gObj_autoFecthMeteroOver.GetComponent<TipBoard_sure>().str_tipInfo = "获得流星卡片:" + gettedCardNum.ToString() ;
        proxy.gainedCardAmount += gettedCardNum;
        PlayerPrefs.SetInt("pf_gainedCardAmount", proxy.gainedCardAmount);//这是真正的 设置未查看的卡片信息
    }
    /// <summary>
    /// Same as a screen tap, minus the check for open tip panels.
    /// </summary>
    public void ShowGettedCardNumPanle()
    {
        StopCurrentFetchStarCorontine();
    }
    /// <summary>
    /// 自动摘星 根据 间隔 的时间  计算应有的摘星数
    /// </summary>
    int GetAutoFetchedAmount(TimeSpan _ts)
    {
        int fetchedAmount = 0;
        fetchedAmount = (int)((_ts.TotalSeconds) / autoFetchTime);
        return fetchedAmount;
    }
    void ReadyToEnteredAutoFetch()
    {
        tc_enterAutoFetchStar = new Task_coroutine(Courtine_EnterAutoFetcherStar());
    }
    /// <summary>
    /// Taps are ignored while either tip panel reference is set. Unity's overloaded comparison
    /// treats a destroyed panel as null, so once both panels are gone, taps work again.
    /// </summary>
    void OnOneClicked(params object[] args)
    {
        if (gObj_autoFecthMeteroBegin != null || gObj_autoFecthMeteroOver != null)
        {
            return;
        }
        StopCurrentFetchStarCorontine();
    }
    /// <summary>
    /// Taps do nothing before the flag is set. During the countdown a tap restarts it, so a run
    /// begins only after enterAutoFetchTime seconds with no tap. Otherwise a tap ends the current
    /// run.
    /// </summary>
    void StopCurrentFetchStarCorontine()
    {
        if (sw_allowAutoFetchStar)//要保证仅在 启动 时有用
        {
            if (tc_enterAutoFetchStar.Running)
            {
                tc_enterAutoFetchStar.Stop();
                ReadyToEnteredAutoFetch();
            }
            else//不在倒计时,那么是自动摘星
            {
                StopAutoFetchStar();
            }
        }
    }
    void OnApplicationQuit()
    {
        if (tc_autoFetchStar != null && tc_autoFetchStar.Running)
        {
            // Stores the time the saved count reaches (the run's start plus the intervals it
            // counted), so the next login adds only the intervals after it, and the card count is
            // kept apart.
            string _current = dt_beganAutoFetch.AddSeconds(fetchedStarsNum * autoFetchTime).ToString("yyyyMMddHHmmss");
            PlayerPrefs.SetString("autoFetchTime", _current);
            PlayerPrefs.SetInt("fetchedStarsNum", fetchedStarsNum);
            PlayerPrefs.SetInt("createdCardNum", createdCardNum);
        }
        else
        {
            // With no run, a stamp 5 s in the future and zero counts are stored, so the next login
            // credits only time after that. Returning 65 s later at 6 s per star gives (65-5)/6 =
            // 10.
            DateTime dt = DateTime.Now.AddSeconds(5);
            string _current = dt.ToString("yyyyMMddHHmmss");
            PlayerPrefs.SetString("autoFetchTime", _current);
            PlayerPrefs.SetInt("fetchedStarsNum", 0);
            PlayerPrefs.SetInt("createdCardNum", 0);
        }
    }
}
