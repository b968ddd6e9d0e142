/*
 * Keeps the dungeon configuration table and the server's latest dungeon state, and answers lookups
 * over both. Init loads the dungeon and chapter-award tables from Resources, groups dungeons by
 * chapter, and registers five protocol handlers; it has to run before any lookup, since the
 * queries read those tables. Each handler replaces its cached data (all dungeons, main-line
 * dungeons, boss dungeons, chapter awards, monster progress) on every reply, and three of them
 * raise EventManager events so views can refresh. Queries such as GetMaxChapter, DungeonHasPassed
 * and GetCurrentActiveDungeonID read mainDungeonInfoList, so they need a DUNGEON_INFO_RESP to have
 * arrived first.
 */
using UnityEngine;
using System.Collections.Generic;
using ZALMERIOEngine.Managers;
using Config;
using NetProtocol;
using System;
using System.Linq.Expressions;
using System.Linq;

/// <summary>
/// DungeonDataManager 副本 数据管理
/// </summary>
public class DungeonDataManager
{
    private static DungeonDataManager _instance = new DungeonDataManager();
    public static DungeonDataManager instance
    {
        get
        {
            return _instance;
        }
    }
    //副本表
    private DungeonTbl _dungeonTBL = null;
    //副本按章节存储
    private Dictionary<int , List<DungeonTemplate>> _dungeonChapter =null;
    //副本章节奖励表
    private MainLineDungeonAwardTbl _dungeonMainLineAwardTBL = null;
    //副本章节奖励
    private List<DungeonMainLineAward> _dungeonMainLineAwardList = null;

    #region 网络消息的字段
    /// <summary>
    /// 副本信息列表（包括阶梯副本）
    /// </summary>
    List<DungeonDetailInfo> dungeonInfoList=null;
    /// <summary>
    /// 主线副本信息
    /// </summary>
    List<DungeonDetailInfo> mainDungeonInfoList=null;
    /// <summary>
    ///服务器端是否记录不算入每日计次
    /// </summary>
    public int daily_times=0;
    /// <summary>
    ///最大
    /// </summary>
    public int roleEnterMaxTimes;
   
    #endregion
    /// <summary>
    /// Groups every row of the dungeon table by its chapter value, keeping table order inside each
    /// chapter. For example, rows with chapters 1, 1, 2 give {1: [a, b], 2: [c]}. Writing the list
    /// back on each pass covers both the new-list and existing-list cases.
    /// </summary>
    void InitChapter(Dictionary<int, List<DungeonTemplate>> dict)
    {
        foreach (var item in _dungeonTBL.data)
        {
            int key =item.chapter;
            List<DungeonTemplate> _chapterList = null;
            if (dict.ContainsKey(key))
            {
                _chapterList = dict[key];
            }
            else
            {
                _chapterList = new List<DungeonTemplate>();
            }
            _chapterList.Add(item);
            dict[key] = _chapterList;
        }
    }
    /// <summary>
    /// Linear search by dungeonId; returns null when no row matches.
    /// </summary>
    private DungeonTemplate GetDungeonData(int dungeonID)
    {
        return _dungeonTBL.data.Find(e=>e.dungeonId==dungeonID);
    }
    public string GetDungeonName(int dungeonID)
    {
        string name=string.Empty;
        var dungeon=GetDungeonData(dungeonID);
        return name;
    }
    /// <summary>
    /// Returns the table's pass-condition text, or an empty string when the ID is not in the table.
    /// </summary>
    public string GetDungeonPassConditionDescribe(int dungeonID)
    {
        string conditionDescribe = string.Empty;
        var dungeon = GetDungeonData(dungeonID);
        if (dungeon!=null)
        {
            conditionDescribe=dungeon.passCondition;
           
        }
        return conditionDescribe;
    }
    /// <summary>
    /// Returns 0 for an unknown dungeon ID.
    /// </summary>
    public int GetDungeonSceneID(int dungeonID)
    {
        int sceneID = 0;
        var dungeon = GetDungeonData(dungeonID);
        if (dungeon != null)
        {
            sceneID=dungeon.sceneId;
        }
        return sceneID;
    }
    /// <summary>
    /// Indexes the dictionary directly, so a chapter with no dungeons throws KeyNotFoundException
    /// instead of returning null.
    /// </summary>
    public List<DungeonTemplate> GetDungeonDataByChapter(int chapter)
    {
        return _dungeonChapter[chapter];
    }
    /// <summary>
    /// 获取当前已通过的最大章节
    /// </summary>
    /// <returns></returns>
    public int GetMaxChapter()
    {
        // Starts at 1, so a player with no finished chapter still gets chapter 1. For each
        // chapter-ending dungeon at index i that the server marks accomplished, the result becomes
        // i+1. Because i rises, the last match wins: with endings 0 and 1 both accomplished, the
        // result is 2.
        int chapterNum=1;
        //获取到所有章节的最后一个副本ID
        var ChapterEndingLVID=GetAllEndingLVID();
        for (int i = 0; i < ChapterEndingLVID.Count; i++)
        {
            foreach (var item in mainDungeonInfoList)
            {
                if (item.dungeon_id==ChapterEndingLVID[i]&&item.accomplished==1)
                {
                    chapterNum=i+1;
                }
            }
        }
        return chapterNum;
    }
    /// <summary>
    /// 根据副本字典，获得每章最后一个副本的ID列表
    /// </summary>
    /// <returns></returns>
    private List<int> GetAllEndingLVID()
    {
        List<int> endIDs = new List<int>();
        int maxChapertIndex=0;
        // Keys are copied and sorted so chapters are visited in ascending order.
        var _keyList = new List<int>(_dungeonChapter.Keys);
        _keyList.Sort();
        // After this loop, maxChapertIndex holds the last index of the sorted key list, that is,
        // the key count minus one.
        for (int i = 0; i < _keyList.Count; i++)
        {
            if (i==_keyList.Count-1)
            {
                maxChapertIndex=i;
            }
        }
        // Uses the loop index as the dictionary key and takes that chapter's last dungeon in table
        // order. Indices run from 0 up to, but not including, maxChapertIndex.
        for (int i = 0; i < maxChapertIndex ; i++)
        {
            endIDs.Add(_dungeonChapter[i][_dungeonChapter[i].Count - 1].dungeonId);
        }
        return endIDs;
    }
    /// <summary>
    /// 副本是否通过
    /// </summary>
    /// <param name="dID"></param>
    /// <returns></returns>
    public bool DungeonHasPassed(int dID)
    {
        // Returns true only when the server row exists with accomplished == 1; a missing row or
        // any other value gives false.
        bool result=false;
        var detail = mainDungeonInfoList.Find(e=>e.dungeon_id==dID);
        if (detail!=null)
        {
            if (detail.accomplished==1)//已通关
            {
                result=true;
            }
            else if(detail.accomplished==0)//未通关
            {
                result=false;
            }
        }
        return result;
    }
    /// <summary>
    /// 获取当前动态可进入的副本
    /// </summary>
    /// <returns></returns>
    public int GetCurrentActiveDungeonID()
    {
        // Picks the first main-line dungeon not yet accomplished, in server list order. When every
        // one is done, it falls back to the last entry, which throws on an empty list.
        int dungeonID=0;
        var detail = mainDungeonInfoList.Find(e => e.accomplished == 0);
        if (detail!=null)
        {
            dungeonID=detail.dungeon_id;
        }
        else
        {
            dungeonID=mainDungeonInfoList[mainDungeonInfoList.Count-1].dungeon_id;
        }
        return dungeonID;
    }
    /// <summary>
    /// 当前章节的第一个副本ID
    /// </summary>
    /// <param name="chaNum"></param>
    /// <returns></returns>
    public int GetCurChapterFirstDungeonID(int chaNum)
    {
        // Takes the chapter's first dungeon in table order; throws if the chapter is absent or
        // empty.
        return GetDungeonDataByChapter(chaNum)[0].dungeonId;
    }
    #region 副本进入等级
    public int GetDungeonEnterLV(int dID)
    {
        // Defaults to level 1 when the dungeon ID is not in the table.
        int enterLV = 1;
        var dungeon = _dungeonTBL.data.Find(e=>e.dungeonId==dID);
        if (dungeon!=null)
        {
            enterLV=dungeon.playerLevelReq;
        }
        return enterLV;
    }
    #endregion

    #region 副本通关奖励ID列表
    public List<int> GetDungeonPassAwareListByID(int dID)
    {
        // Returns the table row's own award list for a known ID, not a copy, and a new empty list
        // otherwise.
        List<int> awareIDList;
        var dungeon = _dungeonTBL.data.Find(e => e.dungeonId == dID);
        if (dungeon != null)
        {
            awareIDList = dungeon.awardList;
        }
        else
        {
            awareIDList = new List<int>();
        }
        return awareIDList;
    }
    #endregion

    #region 章节奖励
    private void InitChapterAware()
    {
        // Shares the table's data list by reference. The award for chapter n sits at index n-1, as
        // GetChapterAwareListByChapterNum expects.
        _dungeonMainLineAwardList = _dungeonMainLineAwardTBL.data;
    }
    /// <summary>
    /// 通过章节数，获取章节奖励信息
    /// </summary>
    /// <param name="chaNum"></param>
    /// <returns></returns>
    public DungeonMainLineAward GetChapterAwareListByChapterNum(int chaNum)
    {
        // Chapter numbers are 1-based, so chapter 1 reads index 0; chapter 0, or a number past the
        // list, throws.
        return _dungeonMainLineAwardList[chaNum-1];
    }

    #endregion


    #region 通关副本，i关
    public void Init()
    {
        // Both tables are loaded before the handlers are registered, because the DUNGEON_INFO_RESP
        // handler looks up each dungeon in _dungeonTBL.
        _dungeonTBL = Resources.Load(ResConfig.TPL_DUNGEON) as DungeonTbl;
	    _dungeonChapter = new Dictionary<int, List<DungeonTemplate>>();
        InitChapter(_dungeonChapter);

        _dungeonMainLineAwardTBL = Resources.Load(ResConfig.TPL_MainLineDungeonAward) as MainLineDungeonAwardTbl;
        InitChapterAware();
        //网络监听
        //副本连接消息
        ProtocolManager.instance.AddProtocolListent(CommandCode.DUNGEON_INFO_RESP, ReceivedLatestDungeonInfos);
        ProtocolManager.instance.AddProtocolListent(CommandCode.DUNGEON_MAIN_LINE_INFO_RESP, ReceivedDungeonEnterTimeAndChapterAware);
        ProtocolManager.instance.AddProtocolListent(CommandCode.DUNGEON_PROGRESS_RESP, ReceivedDungeonProgress);
        ProtocolManager.instance.AddProtocolListent(CommandCode.DUNGEON_MAIN_LINE_AWARD_RESP, ReceivedGetChapterAwareSuc);
        ProtocolManager.instance.AddProtocolListent(CommandCode.DUNGEON_ACCMPLISHED_RESP, ReceivedDungeonPassed);
    }
    /// <summary>
    /// 从1关出来回到主场景
    /// </summary>
    public DungeonDetailInfo DungeonFloorInfo=null;
    public int mCurFloor = 0;
    #region 协议监听函数
    /// <summary>
    /// 收到副本列表消息（包括阶梯副本列表）
    /// </summary>
    /// <param name="args"></param>
    private void ReceivedLatestDungeonInfos(params object[] args)
    {
        ZALMERIOEngine.Log.Logger.Log("~~~~~~~~~~~~~~On Get new dungeon Infos");
        DungeonInfoResp _latestDungeonInfos = args[1] as DungeonInfoResp;
        var list = _latestDungeonInfos.dungeon_detail_infos;
        //全部副本列表info
        dungeonInfoList = new List<DungeonDetailInfo>(); ;
        mainDungeonInfoList = new List<DungeonDetailInfo>();
        BossInfoList = new List<DungeonDetailInfo>();
        for (int i = 0; i < list.Length; i++)
        {
            dungeonInfoList.Add(list[i]);
            //获取主线副本列表
            if (GetDungeonData(list[i].dungeon_id).chapter>0)
            {
                mainDungeonInfoList.Add(list[i]);
            }
            // When several dungeons have dungeonLayer 1, the last one in the reply is kept.
            if (GetDungeonData(list[i].dungeon_id).dungeonLayer==1)
            {
                DungeonFloorInfo=list[i];
            }
            // Boss dungeons are chosen by the server-sent dungeon_type, not by the table.
            if (list[i].dungeon_type == ConfigGroup.SCENE_TYPE_DUNGEON_BOSS)
            {
                BossInfoList.Add(list[i]);
            }
        }
    }
    public List<DungeonDetailInfo> BossInfoList = new List<DungeonDetailInfo>();
    /// <summary>
    /// 收到剩余次数和章节奖励
    /// </summary>
    /// <param name="args"></param>
    private void ReceivedDungeonEnterTimeAndChapterAware(params object[] args)
    {
        ZALMERIOEngine.Log.Logger.Log("~~~~~~~~~~~~~~~~~Recive DungeonEnterTimeAndChapterAware!");
        DungeonMainLineInfoResp _latestDungeonEnterTimeAndChapterAware = args[1] as DungeonMainLineInfoResp;
        // Both counters are overwritten on every reply, with no accumulation.
        daily_times = _latestDungeonEnterTimeAndChapterAware.daily_times;
        roleEnterMaxTimes = _latestDungeonEnterTimeAndChapterAware.daily_max_times;
        //章节奖列表info
        chapterAward_infosList = new List<MainLineAwardInfo>();
        for (int i = 0; i < _latestDungeonEnterTimeAndChapterAware.award_infos.Length; i++)
        {
            chapterAward_infosList.Add(_latestDungeonEnterTimeAndChapterAware.award_infos[i]);
        }
        chapterAward_infosList.OrderBy(item => item.chapter).ToList();
    }

    private void ReceivedGetChapterAwareSuc(params object[] args)
    {
        ZALMERIOEngine.Log.Logger.Log("~~~~~~~~~~~~~~~~~Recive GetChapterAware Suc or fail!");
        DungeonMainLineAwardResp _respChapterAwardResult = args[1] as DungeonMainLineAwardResp;
        // Forwards only the server's result value; listeners of Dung_chaAwareGet_isSuc decide
        // success or failure from it.
        EventManager.instance.DispatchEvent(EventManager.instance, "Dung_chaAwareGet_isSuc", _respChapterAwardResult.result);
    }
    private void ReceivedDungeonProgress(params object[] args)
    {
        ZALMERIOEngine.Log.Logger.Log("~~~~~~~~~~~~~~~~~Recive Dungeon Progress!");
        DungeonProgressResp _latestDungeonPro = args[1] as DungeonProgressResp;
        // Replaces the progress list on each reply, then recomputes the totals and notifies
        // listeners.
        monProInfoList = new List<MonProgreeInfo>();
        for (int i = 0; i < _latestDungeonPro.mon_progress_list.Length; i++)
        {
            monProInfoList.Add(_latestDungeonPro.mon_progress_list[i]);
        }

        FlushDungeonPrgressTip();


    }
    /// <summary>
    /// 副本进度面板
    /// </summary>
    List<MonProgreeInfo> monProInfoList = null;
    public int allMaxMonNum = 0;
	public int allCurMonNum = 0;
    private void FlushDungeonPrgressTip()
    {
        // Totals are reset first so each reply sums from zero. For example, entries (sum 10,
        // progress 4) and (sum 5, progress 5) give allMaxMonNum 15 and allCurMonNum 9.
        allMaxMonNum = 0;
        allCurMonNum = 0;
        foreach (var oneMon in monProInfoList)
        {
            allMaxMonNum += oneMon.sum;
			ZALMERIOEngine.Log.Logger.Log("oneMon.sum:"+oneMon.sum);
            allCurMonNum += oneMon.progress;
			ZALMERIOEngine.Log.Logger.Log("oneMon.progress:"+oneMon.progress);
        }
        // Raised after both totals are final, so Dung_Pro_Update listeners read matching numbers.
        EventManager.instance.DispatchEvent(EventManager.instance, "Dung_Pro_Update");
    }

    private void ReceivedDungeonPassed(params object[] args)
    {
        ZALMERIOEngine.Log.Logger.Log("~~~~~~~~~~~~~~~~~Recive Dungeon passed!");
        DungeonAccmplishedResp _dungeonAccmplishedResult = args[1] as DungeonAccmplishedResp;
        // Stored before the event is raised so Dung_enteredLVPass listeners can read
        // completedDungeonID.
        completedDungeonID = _dungeonAccmplishedResult.dungeon_id;
        EventManager.instance.DispatchEvent(EventManager.instance, "Dung_enteredLVPass");
    }
    #endregion
    /// <summary>
    /// 刚通关的副本ID
    /// </summary>
    public int completedDungeonID = 0;
    /// <summary>
    /// 章节奖励列表
    /// </summary>
    List<MainLineAwardInfo> chapterAward_infosList = null;

    /// <summary>
    /// 根据章节数获取章节奖励状态
    /// （0：全部未领取；1；全部领取；2；可领取; -1:获取章节奖励失败返回的状态）
    /// </summary>
    /// <param name="chaNum"></param>
    /// <returns></returns>
	public int GetDungeonAwareInfoStateByChapterNum (int chaNum){
		// Returns 0 when no entry matches the chapter, the same value as the not-claimed state.
		// The list has to be filled by a DUNGEON_MAIN_LINE_INFO_RESP first.
		int re = 0;
		MainLineAwardInfo _infos = chapterAward_infosList.Find(e => e.chapter == chaNum);
        if (_infos != null)
        {
            re = _infos.award_state;
		}
		return re;
	}
    #endregion
}
