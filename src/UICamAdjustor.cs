/*
 * In Awake, enlarges the 2D UI camera's orthographic size on screens narrower than the 1080x1920
 * reference, setting it to the ratio of the two aspect ratios (1080x2340 gives about 1.22). On
 * equal or wider screens the size is left unchanged.
 */
using UnityEngine;

/// <summary>
/// Scene2D摄像机适配脚本
/// </summary>
[RequireComponent (typeof(UICamera))]
public class UICamAdjustor : MonoBehaviour
{
	#region 字段和属性

	private float device_width;
	private float device_height;

	public float standard_width = 1080f;
	public float standard_height = 1920f;

	#endregion

	#region MonoBehaviour

	void Awake ()
	{
		device_width = Screen.width;
		device_height = Screen.height;

		SetCameraSize ();
	}
	#endregion

	#region 功能方法

	private void SetCameraSize()
	{
		float reCalculateSize = 0f;

		float standard_wh = standard_width / standard_height;
		float device_wh = device_width / device_height;

		if(device_wh < standard_wh)
		{
			reCalculateSize = standard_wh / device_wh;
			this.camera.orthographicSize = reCalculateSize;
		}
	}
	#endregion
}
