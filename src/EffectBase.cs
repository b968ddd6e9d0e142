using UnityEngine;

/// <summary>
/// 所有的生成的类的基础
/// </summary>
public abstract class EffectBase
{
    /// <summary>
    /// 自己生成的obj
    /// </summary>
	public GameObject insObject{ get ; set; }

    /// <summary>
    /// 自己的位置
    /// </summary>
	protected Vector3 position;
    
    /// <summary>
    /// 自己被安放的父亲transform
    /// </summary>
	protected Transform parentTra;
    
    /// <summary>
    /// 自己物体预设体的位置
    /// </summary>
    protected string resPath;
    /// <summary>
    /// 更新
    /// </summary>
	public virtual void Update(){}


}
