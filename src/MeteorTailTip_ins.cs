using UnityEngine;
using ZALMERIOEngine.Managers;
using DG.Tweening;

public class MeteorTailTip_ins : Recycler
{
    public UILabel txtNumYear;

    /// <summary>
    /// Setting it writes the label, since a tip reused from the pool runs Init inside Pool.Get,
    /// before the caller sets the number.
    /// </summary>
    [HideInInspector]
    public int lightYear { get { return _lightYear; } set { _lightYear = value; txtNumYear.text = "[FFFF00]" + value.ToString(); } }
    int _lightYear;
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
