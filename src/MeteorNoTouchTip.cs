/*
 * Shows a pooled tip that pulses between scale 2.2 and 2, with each step taking 0.25 seconds
 * because each tween starts the next one when it completes. It returns itself to the pool after
 * one second. DestroySelf kills the tweens first, because the loop has no end of its own.
 */
using UnityEngine;
using DG.Tweening;
/// <summary>
/// 流星没有点击到特效弹出的运动缩放提示
/// </summary>
public class MeteorNoTouchTip : Recycler
{
    float bornTimeCost = 0.25f;
    float deadTimeCost = 1f;
    bool everInit;
    void Start()
    {
        everInit = true;
        Init();
    }
    void OnEnable()
    {
        if (everInit)
        {
            Init();
        }
    }
    void Init()
    {
        transform.localScale = Vector3.one * 2.2f;
        BigToSmall();
        Invoke("DestroySelf", deadTimeCost);
    }

    void BigToSmall()
    {
        transform.DOScale(Vector3.one * 2f, bornTimeCost).OnComplete(SmallToBig);
    }

    void SmallToBig()
    {

        transform.DOScale(Vector3.one * 2.2f, bornTimeCost).OnComplete(BigToSmall);
    }
    
    public void DestroySelf()
    {
        transform.DOKill();
        Pool.instance.Recycle(gameObject);
    }

}
