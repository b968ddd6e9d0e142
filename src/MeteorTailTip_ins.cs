using UnityEngine;
using ZALMERIOEngine.Managers;
using DG.Tweening;

public class MeteorTailTip_ins : Recycler
{
    public UILabel txtNumYear;

    /// <summary>
    /// Set before the tip is enabled, because TurnSmall reads it in Init.
    /// </summary>
    [HideInInspector]
    public int lightYear;
    bool everInit;
    float tweenTime = 0.25f;
    float deadTimeCost = 1f;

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
        // The NGUI colour tag shows the number in yellow.
        txtNumYear.text = "[FFFF00]" + lightYear.ToString();
        transform.DOScale(Vector3.one * 2f, tweenTime);
    }
    
    public void DestroySelf()
    {
        Pool.instance.Recycle(this.gameObject);
    }

}
