/*
 * Each time the object appears, it grows from a tenth of its size to full size, then goes back to
 * the pool when that tween ends.
 */
using UnityEngine;
using DG.Tweening;


public class FingerMissTouchTip : Recycler
{
    private bool everInit = false;
    /// <summary>
    /// Length of the grow-in tween in seconds.
    /// </summary>
    private float bornTimeCost = 0.25f;
    // Use this for initialization
    void Start()
    {
        everInit = true;
        Init();
    }

    private void OnEnable()
    {
        if (everInit)
        {
            Init();
        }
    }

    void Init()
    {
        // The scale is reset before tweening, because From() starts the tween at a tenth of
        // whatever scale is current.
        transform.localScale = new Vector3(0.6049938f, 0.6049938f, 1f);
        transform.DOScale(transform.localScale*0.1f, bornTimeCost).From().OnComplete(DestroySelf);
    }

    void DestroySelf()
    {
        Pool.instance.Recycle(gameObject);
    }
}
