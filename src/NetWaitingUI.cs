/*
 * Network waiting overlay built on PanelUI_Base. Start sizes the backdrop and its collider to the
 * UIRoot's manual resolution, so touches behind it are absorbed. It fades the backdrop in and
 * shows a spinner after 0.5 s. ToHide fades the backdrop out, closes the panel and fires
 * OnEnded_toHide. A shared inAlphaTween flag lets only one fade run at a time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ZALMERIOEngine;
using ZALMERIOEngine.Managers;
public class NetWaitingUI : PanelUI_Base {

	public UITexture UT_back;
	public UITexture UT_pink;

	/// <summary>
	/// At 0.001 s both fades finish almost at once.
	/// </summary>
	private float alphaDuration = 0.001f;//过渡的时间
	public System.Action OnEnded_toShow;
	public System.Action OnEnded_toHide;

	void Start () {
		UT_pink.gameObject.SetActive (false);
		StartCoroutine(DelayShowPink());//第一次不显示，0.5s后开启旋转

		UIRoot ins_uiRoot = Scene.Instance.uiRoot2D.GetComponent<UIRoot> ();
		UT_back.width = ins_uiRoot.manualWidth;
		UT_back.height = ins_uiRoot.manualHeight;

		BoxCollider selfBoxCollider = UT_back.gameObject.GetComponent<BoxCollider> ();
		selfBoxCollider.size = new Vector3 (ins_uiRoot.manualWidth,ins_uiRoot.manualHeight,0);//将碰撞体大小调的与背景一致

		ToShow();
	}
	IEnumerator DelayShowPink(){
		yield return new WaitForSeconds(0.5f);
		UT_pink.gameObject.SetActive (true);
	}

	//做旋转
	bool sw_beganTime;
	float time_next;//初始化时会立即触发第一次
	float time_now;
	/// <summary>
	/// The spinner steps -30° each time 5/60 s passes. Clearing sw_beganTime after a step makes the
	/// next frame set a new deadline, so one step takes at least two frames.
	/// </summary>
	void Update(){
		if (UT_pink.gameObject.activeSelf) {//根据transform来状态来设置动画开启、
			if(!sw_beganTime){
				sw_beganTime = true;
				time_next = Time.time + 5f/60;//30°为5帧
			}
			time_now = Time.time;
			if(time_now>time_next){
				UT_pink.transform.Rotate(Vector3.forward * -30);
				sw_beganTime = false;
			}
		}
	}

	//背景缓慢出现
	bool inAlphaTween=false;
	void ToShow () {
		if (!inAlphaTween) {//防止发生多次穿插处理
			inAlphaTween = true;
			TweenAlpha ta = UT_back.gameObject.AddComponent<TweenAlpha>();
			ta.from = 0;
			// alphaMask comes from the base class on a 0–255 scale. The default 250 gives a target
			// alpha of about 0.98.
			ta.to = alphaMask/255;
			ta.duration = alphaDuration;
			ta.AddOnFinished(AlphaTweenFinished_show);
		}
	}
	void AlphaTweenFinished_show() {
		inAlphaTween = false;
		Destroy(UT_back.gameObject.GetComponent<TweenAlpha>());
		if (OnEnded_toShow != null) {
			OnEnded_toShow();
		}
	}

	//背景慢慢隐藏
	public void ToHide () {//由退场触发，此时背景Action的Panel已经完全退场
		// If the show fade is still running, this call is dropped, and nothing retries it later.
		if (!inAlphaTween) {//防止发生多次穿插处理
			inAlphaTween = true;
			UT_pink.gameObject.SetActive (false);
			TweenAlpha ta = UT_back.gameObject.AddComponent<TweenAlpha>();
			ta.from = alphaMask/255;
			ta.to = 0;
			ta.duration = alphaDuration;
			ta.AddOnFinished(AlphaTweenFinished_hide);
		}
	}
	public void DestroySelf(){
		call_back_closeSelf(selfKeyName);
	}
	/// <summary>
	/// The tween component is removed so the next fade can add a new one. The panel is closed
	/// before OnEnded_toHide runs.
	/// </summary>
	void AlphaTweenFinished_hide() {
		inAlphaTween = false;
		Destroy(UT_back.gameObject.GetComponent<TweenAlpha>());
		DestroySelf();
		if (OnEnded_toHide != null) {
			OnEnded_toHide();
		}
	}
}
