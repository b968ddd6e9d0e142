/*
 * Eagerly created singleton that maps positions into the UI camera's world space, with z forced to
 * 0.
 */
using UnityEngine;

public class NGUIPosTool {
	//nguiworld坐标适配器
	private static NGUIPosTool _instance;
	private NGUIPosTool ()
	{		
	}

	static NGUIPosTool ()
	{
		_instance = new NGUIPosTool();
	}

	public static NGUIPosTool instance {
		get { 
			return _instance;
		}
	}


	/// <summary>
	/// Goes from world to screen through Camera.main, then from screen to world through
	/// UICamera.currentCamera.
	/// </summary>
	public Vector3 WorldToNGUIWorldPos (Vector3 _wpos)
	{
		Vector3 dir_pos = Vector3.zero;
		dir_pos = Camera.main.WorldToScreenPoint (_wpos);
		dir_pos = UICamera.currentCamera.ScreenToWorldPoint (dir_pos);
		dir_pos.z = 0;
		return dir_pos;
	}

	public Vector3 ScreenToNGUIWorldPos (Vector3 _spos)
	{
		Vector3 dir_pos = Vector3.zero;
		dir_pos = UICamera.currentCamera.ScreenToWorldPoint (_spos);
		dir_pos.z = 0;
		return dir_pos;
	}

}
