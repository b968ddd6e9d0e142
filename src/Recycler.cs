using UnityEngine;

/// <summary>
/// 挂上去的游戏对象如果调用Destroy方法，应该改为调用Recycle方法。
/// 当对象池中的对象数大于预设值则销毁对象，否则挂起，等待调用重新利用。
/// </summary>
public class Recycler : MonoBehaviour
{
    /// <summary>
    /// 是否池化: 由Pool来标记
    /// </summary>
    [System.NonSerialized]
    public bool isPooled;

    /// <summary>
    /// 只由当前对象调用，可以是点击活动结束等
    /// </summary>
    protected void Recycle()
    {
        // Protected, so only this component or a subclass can hand its object back to the pool.
        Pool.instance.Recycle(gameObject);
    }
}
