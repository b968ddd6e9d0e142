/*
 * Tracks spawned effect objects so they can be destroyed one at a time or all together.
 * GenerateIns casts its argument to EffectBase, records it and returns its GameObject's name.
 * DestroySpecifyUnit and ClearAllUnits destroy the GameObject and drop the record.
 * GeneratorInsName builds per-instance names from one shared counter.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectManager
{
    #region 单例模式 数据管理
    private static EffectManager _instance = new EffectManager();
    public static EffectManager instance
    {
        get
        {
            return _instance;
        }
    }
    #endregion
    
    
   
    private List<EffectBase> list_effect = new List<EffectBase>();
    private int insNameCount = 0;

    public void Update()
    {
    }
    /// <summary>
    /// 在生成实例的时候生成key作为实例的名字方便查找
    /// </summary>
    /// <param name="curNameKey"></param>
    /// <returns></returns>
    public string GeneratorInsName(string curNameKey)
    {
        // The suffix counts every name given, so a name is not given again after a removal.
        return curNameKey + "_" + insNameCount++;
    }

    public string GenerateIns<T>(T arg) where T : class
    {
        object _o = arg;
        // The argument has to be an EffectBase with insObject set; any other type throws
        // InvalidCastException.
        EffectBase _ins = (EffectBase)_o;
        string _insName = _ins.insObject.name;
        list_effect.Add(_ins);
        return _insName;
    }

    public void DestroySpecifyUnit(EffectBase _item)
    {
        GameObject.Destroy(_item.insObject);
        list_effect.Remove(_item);
    }

    public void ClearAllUnits()
    {

        // Walks from the end so that a removal does not shift entries not yet visited.
        for (int i = list_effect.Count - 1; i >= 0; )
        {
            EffectBase _item = list_effect[i];
            if (_item != null)
            {
                GameObject.Destroy(_item.insObject);
            }

            bool removed = list_effect.Remove(_item);
            if (removed)
            {
                i--;
            }
        }
    }
}
