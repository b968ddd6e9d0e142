/*
 * Shows a pooled tip that shrinks from scale 2.2 to 2 over 0.25 seconds each time it is activated,
 * and returns itself to the pool after one second.
 */
using UnityEngine;
using DG.Tweening;

public class MeteorSlowComingTip_ins : Recycler
{
    float deadTimeCost = 1f;
    float tweenTime = 0.25f;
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
        TurnSmall();
        Invoke("DestroySelf", deadTimeCost);
    }

    void TurnSmall()
    {
        transform.DOScale(Vector3.one * 2f, tweenTime);
    }

    public void DestroySelf()
    {
        Pool.instance.Recycle(this.gameObject);
    }
}
