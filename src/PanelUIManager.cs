/*
 * Keeps track of the open UI panels. ShowUIPanel takes a panel from Pool under the 2D UI root,
 * gives it a key unique among the open panels, hands that key and a close callback to its
 * PanelUI_Base, and records it. The panel later closes itself through that callback, which
 * recycles it to the pool, removes its key and unloads unused assets. The same dictionary of open
 * panels answers whether a panel is shown, what the highest depth in use is, and whether any panel
 * quits through the system.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UI面板管理类
/// </summary>
public class PanelUIManager
{
    #region 字段和属性
    /// <summary>
    /// PanelUIManager单例
    /// </summary>
    private static PanelUIManager _instance;

    /// <summary>
    /// 活跃面板集合
    /// </summary>
    private Dictionary<string, GameObject> dic_activityPanelUI = new Dictionary<string, GameObject>();

    /// <summary>
    /// 存放一些准备销魂的面板的名称
    /// </summary>
    private List<string> list_trashPanelUIName = new List<string>();

  
    /// <summary>
    /// 面板描绘的类型
    /// </summary>
    public enum DepthType
    {
        NormalPanel,
        NetExcTip,
        SystemTip,
    }


    public enum AniType
    {
        None,
        PopUp,
        RightInto,

    }

    #endregion

    #region 构造函数
    PanelUIManager()
    {

    }

    /// <summary>
    /// The static constructor builds the single instance before first use, and the private
    /// constructor keeps other code from making more.
    /// </summary>
    static PanelUIManager()
    {
        _instance = new PanelUIManager();
    }

    #endregion

    #region 公开方法
    /// <summary>
    /// 创建uiPanel单例资源
    /// </summary>
    public static PanelUIManager instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// 检查 一个面板是否被显示出来
    /// </summary>
    /// <param name="name">面板名字</param>
    public bool IsPanelShow(string name)
    {
        //返回最后一个 / 后面的所有字符
        string pureName = name.Substring(name.LastIndexOf('/') + 1);
        List<string> tempKeys = new List<string>(dic_activityPanelUI.Keys);

        // The name is first cut to the text after the last '/', so "UI/Shop" becomes "Shop".
        // Matching is by substring on the key, so "Shop" matches "Shop", "Shop_1" and also
        // "ShopItem". A match counts only while its object has not been destroyed, because
        // destroyed Unity objects compare equal to null.
        foreach (string key in dic_activityPanelUI.Keys)
        {
            // 加入对于名字带 （1）的出现判定
            if (key.Contains(pureName))
            {
                if (dic_activityPanelUI[key] != null)
                {
                    return true;
                }
            }

        }

        return false;
    }

    #endregion


    #region 展示面板

    /// <summary>
    /// 动态创建界面 （克隆Prefab）
    /// </summary>
    public GameObject ShowUIPanel(string name)
    {
        return _showUIPanel(name);
    }
    public GameObject ShowUIPanel(string name, Vector3 localPos)
    {
        return _showUIPanel(name, localPos);
    }

    #endregion

    #region 展示界面的--私有方法

    private GameObject _showUIPanel(string name)
    {
        // An empty name yields null without touching the pool.
        if (name == string.Empty)
        {
            return null;
        }
      
        GameObject go = Pool.Get(name, Scene.Instance.uiRoot2D);
            
        string _nameKey = go.name;


        // 判断是否重名，若是，则加上编号后缀
        if (dic_activityPanelUI.ContainsKey(_nameKey))
        {
            // GetOrderNum finds the first free suffix: with "Shop" and "Shop_1" open, a third
            // "Shop" gets the key "Shop_2". The object is renamed to the same key, so the
            // dictionary entry and the close callback use it.
            _nameKey = _nameKey + "_" + GetOrderNum(_nameKey);
        }

        PanelUI_Base panelBase = go.GetComponent<PanelUI_Base>();
        if (panelBase != null)
        {
            panelBase.selfKeyName = _nameKey;
            // The panel reports its key back through this callback when it closes; this is how
            // entries leave the dictionary.
            panelBase.call_back_closeSelf = new PanelUI_Base.handel_closeSelf(CloseUIPanel);
        }

        go.name = _nameKey;
        //添加到面板管理类型的缓存中
        dic_activityPanelUI.Add(go.name, go);
        return go;
    }

    private GameObject _showUIPanel(string name, Vector3 localPos)
    {
        if (name == string.Empty)
        {
            return null;
        }

        // Same flow as the first overload, except that the pooled object is placed at localPos.
        GameObject go = Pool.Get(name, localPos, Quaternion.identity, Scene.Instance.uiRoot2D, false, true);

        string _nameKey = go.name;

        // 判断是否重名，若是，则加上编号后缀
        if (dic_activityPanelUI.ContainsKey(_nameKey))
        {
            _nameKey = _nameKey + "_" + GetOrderNum(_nameKey);
        }
        PanelUI_Base panelBase = go.GetComponent<PanelUI_Base>();
        if (panelBase != null)
        {
            panelBase.selfKeyName = _nameKey;
            panelBase.call_back_closeSelf = new PanelUI_Base.handel_closeSelf(CloseUIPanel);
        }

        go.name = _nameKey;
        //添加到面板管理类型的缓存中
        dic_activityPanelUI.Add(go.name, go);

        return go;
    }


    #endregion

    #region 界面卸载 和 资源释放
    /// <summary>
    /// Drops every key queued in the trash list and empties the list. It then asks Unity to unload
    /// unused assets and runs a full garbage collection, so every close pays for both.
    /// </summary>
    void ResetActivetyPanelUI()
    {
        for (int i = 0; i < list_trashPanelUIName.Count; i++)
        {
            dic_activityPanelUI.Remove(list_trashPanelUIName[i]);
        } 
        list_trashPanelUIName.Clear();


        Resources.UnloadUnusedAssets();

        GC.Collect();
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    /// <param name="pureName"></param>
    private void CloseUIPanel(string pureName)
    {
        if (pureName == string.Empty)
        {
            return;
        }

        // A key that is already queued, or no longer open, is ignored, so a repeated close does
        // not recycle the object twice.
        if (dic_activityPanelUI.ContainsKey(pureName) && !list_trashPanelUIName.Contains(pureName))
        {
            GameObject go = dic_activityPanelUI[pureName];

            Pool.instance.Recycle(go);


            // 仅仅改动了 存活面板信息
            list_trashPanelUIName.Add(pureName);

            ResetActivetyPanelUI();
        }
    }

    #endregion


    #region 类型协调处理
    public int GetExistUIPanelMaxDepth(DepthType _type)
    {
        int depth = 0;
        // Each type has a floor: normal 1000, network-exception tips 2000, system tips 3000. The
        // result is the larger of that floor and the highest selfPanelMaxDepth among all open
        // panels of any type. For example, with an open panel at 1500, a SystemTip query still
        // returns 3000, while a NormalPanel query returns 1500.
        switch (_type)
        {
            case DepthType.NormalPanel:
                {
                    depth = 1000;
                }
                break;
            case DepthType.NetExcTip:
                {
                    depth = 2000;
                }
                break;
            case DepthType.SystemTip:
                {
                    depth = 3000;
                }
                break;
        }

        List<GameObject> list_panelInstace = new List<GameObject>(dic_activityPanelUI.Values);

        for (int i = 0; i < list_panelInstace.Count; i++)
        {
            // Destroyed entries are skipped; every live entry must carry a PanelUI_Base.
            if (list_panelInstace[i] != null && list_panelInstace[i].GetComponent<PanelUI_Base>().selfPanelMaxDepth > depth)
            {
                depth = list_panelInstace[i].GetComponent<PanelUI_Base>().selfPanelMaxDepth;
            }
        }

        return depth;
    }

    /// <summary>
    /// 获取面板名称衍生数字
    /// </summary>
    private int GetOrderNum(string name, int times = 0)
    {
        // With times 0 the bare name is tested; later calls test name_1, name_2 and so on,
        // recursing until a key is free. Callers use it only when the bare name is taken, so in
        // practice it returns at least 1.
        string _nameKey = name;
        if (times > 0)
        {
            _nameKey = name + "_" + times;
        }

        if (dic_activityPanelUI.ContainsKey(_nameKey))
        {
            times++;

            return GetOrderNum(name, times);
        }
        return times;
    }


    /// <summary>
    /// 面板的退出方式
    /// </summary>
    /// <returns></returns>
    public bool ExsistAnySystemToQuitPanel()
    {
        bool exists = false;
        List<GameObject> list_panelInstace = new List<GameObject>(dic_activityPanelUI.Values);

        for (int i = 0; i < list_panelInstace.Count; i++)
        {
            // The loop keeps scanning after a match, but the result is simply whether any live
            // panel has isSystemQuit set.
            if (list_panelInstace[i] != null && list_panelInstace[i].GetComponent<PanelUI_Base>().isSystemQuit == true)
            {
                exists = true;
            }
        }

        return exists;
    }
    #endregion


}
