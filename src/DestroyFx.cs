/*
 * Returns the object to the pool destroyTime seconds after it first starts, and again after each
 * later re-enable, so a pooled effect recycles itself.
 */
using UnityEngine;
using System.Collections;

public class DestroyFx : MonoBehaviour
{
    public float destroyTime = 0.5f;

    private bool everInit = false;
	// Use this for initialization
    void Start()
    {
        everInit = true;
        Init();
    }

    private void OnEnable() 
    {
        // On the first enable Start has not run yet, so Start starts that timer; later enables
        // start it here.
        if (everInit)
        {
            Init();
        }
    }

    private void Init()
    {
        StartCoroutine(destroyFx(destroyTime));
    }

    IEnumerator destroyFx(float _time)
    {
        yield return new WaitForSeconds(_time);
        Pool.instance.Recycle(gameObject);
    }
}
