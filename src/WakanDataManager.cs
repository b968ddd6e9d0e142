/*
 * Holds the upgrade data for the current wakan level. Init loads the level table, starts at its
 * first level, fills the public condition, cost and expected-attribute fields for that level, and
 * then listens for the server's upgrade response. A successful response moves to the next level
 * and refills the fields, and every response is passed on as the WAKAN_UpgradeLV_Result event.
 * Init must run before any other member, because the list is only set there.
 */
using System.Collections.Generic;
using Config;
using ZALMERIOEngine.Managers;
using NetProtocol;

/// <summary>
/// 瓦坎佣兵升级系统数据管理器
/// </summary>
public class WakanDataManager
{
    #region 字段和属性
    private static WakanDataManager _instance;

    //瓦坎摸板配置
    private WakanTbl _wakanTBL;
    /// <summary>
    /// Level entries in table order. GetWakanDataByWakanLV indexes this list by level minus 1, so
    /// levels must start at 1 and run without gaps.
    /// </summary>
    private List<WakanTemplate> _wakanList;

    //瓦坎升级条件
    public int upLVCond_playerLV;
    /// <summary>
    /// Conditions for reaching the next level, read from the next level's entry. These fields,
    /// together with upLVCond_playerLV, are all -1 when the current level is the highest.
    /// </summary>
    public int upLVCond_wakanLV;
    public int upLVCond_wakanValue;
    public int upLVCond_coins;

    //瓦坎升级消耗
    public int nextLV_wakanValue;
    /// <summary>
    /// Wakan-value and coin costs, taken from cost types 1 and 4; both are -1 at the highest level.
    /// </summary>
    public int nextLV_coinValue;

    //瓦坎升级预期属性
    public int nextLVAware_hp_max;
    /// <summary>
    /// Attribute values copied by stat name from the current level's attrs.add list.
    /// </summary>
    public int nextLVAware_mp_max;
    public int nextLVAware_pd_min;
    public int nextLVAware_pd_max;
    public int nextLVAware_md_min;
    public int nextLVAware_md_max;

    //瓦坎等级最大值
    private int wakanLV_Max;

    //当前瓦坎等级: the table's first level, one up on each successful upgrade (13050 result 0)
    public int curWakanLV;
    #endregion

    #region 构造函数
    public WakanDataManager() { }

    static WakanDataManager()
    {
        _instance = new WakanDataManager();
    }

    public static WakanDataManager instance
    {
        get
        {
            return _instance;
        }
    }
    #endregion

    #region 公开方法

    public void Init()
    {
        _wakanTBL = UnityEngine.Resources.Load(ResConfig.TPL_WAKAN) as WakanTbl;
        InitWakanData();
        curWakanLV = _wakanList[0].level;
        GetWakanDataByWakanLV(curWakanLV);
        // The listener is added after the first fill, so any response finds the fields already
        // set.
        ProtocolManager.instance.AddProtocolListent(CommandCode.PLAYER_UP_WAKAN_RESP, ReciveUpgradeWakanResult);
    }

    /// <summary>
    /// 请求升级[瓦坎]等级的消息的返回
    /// </summary>
    private void ReciveUpgradeWakanResult(params object[] args)
    {
        ZALMERIOEngine.Log.Logger.Log("~~~~~~~~~~~~~~~~~Recive upgrade wakan back result!");

        PlayerUpWakanResp resp = args[1] as PlayerUpWakanResp;
        // The pre-increment raises the level first, so the fields are refilled for the new level.
        // Any other result leaves both the level and the fields unchanged.
        if (resp.result == 0) GetWakanDataByWakanLV(++curWakanLV);
        // The event is dispatched for every result, so listeners also see failures; on success the
        // fields already reflect the new level.
        EventManager.instance.DispatchEvent(EventManager.instance, "WAKAN_UpgradeLV_Result", resp.result);
    }

    private void InitWakanData()
    {
        _wakanList = _wakanTBL.data;
    }

    /// <summary>
    /// 通过瓦坎等级获取下一级瓦坎系统数据
    /// </summary>
    /// <param name="wakanLv">当前瓦坎等级</param>
    public void GetWakanDataByWakanLV(int wakanLv)
    {
        // With levels 1..5 and wakanLv 3, this reads index 2 (level 3), and the blocks below read
        // index 3 (level 4). At level 5 the next-level reads are skipped, so index 5 is never
        // touched.
        WakanTemplate wakanTemplate = _wakanList[wakanLv - 1];
        wakanLV_Max = _wakanList[_wakanList.Count - 1].level;

        //获取瓦坎升级条件
        if (wakanTemplate.level < wakanLV_Max)
        {
            // Only the conditions present in the next entry are written; a kind that entry omits
            // keeps its value from an earlier call. Unknown condition kinds are ignored.
            foreach (UpConds ucs in _wakanList[wakanLv].conds)
            {
                switch (ucs.cond)
                {
                    case ConfigGroup.WAKAN_COND_WAKAN_VALUE:
                        upLVCond_wakanValue = ucs.value;
                        break;
                    case ConfigGroup.WAKAN_COND_WAKAN_LEVEL:
                        upLVCond_wakanLV = ucs.value;
                        break;
                    case ConfigGroup.WAKAN_COND_PLAYER_LEVEL:
                        upLVCond_playerLV = ucs.value;
                        break;
                    case ConfigGroup.WAKAN_COND_PLAYER_COIN:
                        upLVCond_coins = ucs.value;
                        break;
                }
            }
        }
        else
        {
            upLVCond_wakanValue = -1;
            upLVCond_wakanLV = -1;
            upLVCond_playerLV = -1;
            upLVCond_coins = -1;
        }

        //获取瓦坎升级消耗
        if (wakanTemplate.level < wakanLV_Max)
        {
            foreach (UpCosts ucs in _wakanList[wakanLv].costs)
            {
                switch (ucs.cost)
                {
                    case 1:
                        nextLV_wakanValue = ucs.value;
                        break;
                    case 4:
                        nextLV_coinValue = ucs.value;
                        break;
                }
            }
        }
        else
        {
            nextLV_wakanValue = -1;
            nextLV_coinValue = -1;
        }

        // This pass reads the current level's own costs. Where they list type 1 or 4, it
        // overwrites the values just taken from the next level; at the highest level it writes -1
        // again.
        foreach (UpCosts ucs in wakanTemplate.costs)
        {
            switch (ucs.cost)
            {
                case 1:
                    if (wakanTemplate.level < _wakanList[_wakanList.Count - 1].level)
                    {
                        nextLV_wakanValue = ucs.value;
                    }
                    else
                    {
                        nextLV_wakanValue = -1;
                    }
                    break;
                case 4:
                    if (wakanTemplate.level < _wakanList[_wakanList.Count - 1].level)
                    {
                        nextLV_coinValue = ucs.value;
                    }
                    else
                    {
                        nextLV_coinValue = -1;
                    }
                    break;
            }
        }

        //获取升级预期属性
        foreach (AttrsData ads in wakanTemplate.attrs.add)
        {
            switch (ads.fightName)
            {
                case "hp_lim":
                    nextLVAware_hp_max = ads.fightValue;
                    break;
                case "mp_lim":
                    nextLVAware_mp_max = ads.fightValue;
                    break;
                case "min_def":
                    nextLVAware_pd_min = ads.fightValue;
                    break;
                case "max_def":
                    nextLVAware_pd_max = ads.fightValue;
                    break;
                case "min_magic_def":
                    nextLVAware_md_min = ads.fightValue;
                    break;
                case "max_magic_def":
                    nextLVAware_md_max = ads.fightValue;
                    break;
            }
        }
    }

    /// <summary>
    /// 判定当前玩家是否可以进行升级 [瓦坎等级]
    /// </summary>
    public bool IsAllowPlayerUpgradeWakanLV()
    {
        // A next level exists and the current wakan level meets its wakan-level condition; the
        // player's coins and incense are not known here, the server checks them (results 3 and 4).
        return upLVCond_wakanLV != -1 && curWakanLV >= upLVCond_wakanLV;
    }
    #endregion

}
