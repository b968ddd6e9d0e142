using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Coroutine helpers for calling something later.
/// </summary>
public static class DelayCall
{
    /// <summary>
    /// To be run with StartCoroutine: waits the given seconds, then calls the action.
    /// </summary>
    public static IEnumerator DoAfter(float seconds, Action action)
    {
        yield return new WaitForSeconds(seconds);
        if (action != null) action();
    }
}
