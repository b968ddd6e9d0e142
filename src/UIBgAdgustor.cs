/*
 * Stretches the background once in Awake so it covers the screen when the aspect ratio differs
 * from 1080x1920. A wider screen scales x and a narrower one scales y; for example, 1080x2340
 * gives a y scale of 0.5625 / 0.4615, about 1.22.
 */
using UnityEngine;

/// <summary>
/// 背景图自适应
/// </summary>
public class UIBgAdgustor : MonoBehaviour
{
	#region 字段与属性

	public float standard_width = 1080f;
	public float standard_height = 1920f;

	#endregion

	#region MonoBehaviour

	void Awake()
	{
		SetBackgroundSize ();
	}
	#endregion

	#region 功能方法

	void SetBackgroundSize()
	{
		float device_width = Screen.width;
		float device_height = Screen.height;

		if(this.transform != null)
		{
			float standard_wh = standard_width / standard_height;
			float device_wh = device_width / device_height;
			float scale = 0f;

            if (device_wh > standard_wh)
			{
				scale = device_wh / standard_wh;
				this.transform.localScale = new Vector3 (scale, 1f, 1f);
			}
			else
			{
				scale = standard_wh / device_wh;
                this.transform.localScale = new Vector3(1f, scale, 1f);
			}
		}
	}
	#endregion
}
