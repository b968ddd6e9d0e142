/*
 * Shows a pooled tap-count label. Each activation puts the label back at the start position taken
 * in the first Start, and returns the object to the pool one second later. UpdateCombo sets the
 * number and slides the label to the final position over that same second.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 触碰流星身体次数
/// </summary>
public class MeteorComboTip_ins : Recycler
{
    public Transform combo;
    public UILabel txtHitNum;

    [HideInInspector]
    public int comboNum;
    bool everInit;
    float deadTimeCost = 1f;
    Vector3 _finalPosition = new Vector3(0f, 72.2f, 0f);
    Vector3 _startPosition;

    void Start()
    {
        everInit = true;
        _startPosition = combo.localPosition;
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
        combo.localPosition = _startPosition;
        StartCoroutine(DestroyCombo(deadTimeCost));
    }

    public void UpdateCombo(int comboNum)
    {
        txtHitNum.text = comboNum.ToString();
        combo.transform.DOLocalMove(_finalPosition, deadTimeCost);
    }
    IEnumerator DestroyCombo(float _destroyTime)
    {
        yield return new WaitForSeconds(_destroyTime);
        
        Pool.instance.Recycle(this.gameObject);
    }
}
