/*
 * Holds an Inspector-editable list of colours and has no behaviour of its own.
 */
using System.Collections.Generic;
using UnityEngine;

public class FxColor : MonoBehaviour
{
    /// <summary>
    /// 颜色
    /// </summary>
    ///
    public List<Color> fxColor = new List<Color>();
}
