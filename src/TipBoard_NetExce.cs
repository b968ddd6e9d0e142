/*
 * Popup for network errors that shows an error type, a message and debug text. Its single confirm
 * button closes the panel, then runs the caller's optional action.
 */
using UnityEngine;
using ZALMERIOEngine;
public class TipBoard_NetExce : PanelUI_Base {
	/// <summary>
	/// Set by the caller. _Update copies it into LB_debugInfo every frame.
	/// </summary>
	[HideInInspector]
	public string str_debugInfo = string.Empty;
	[HideInInspector]
	public string str_tipNetExceType = string.Empty;
	[HideInInspector]
	public string str_tipInfo = string.Empty;

	public UIButton UB_sure;
	public UILabel LB_tipNetExceType;
	public UILabel LB_tipInfo;
	public UILabel LB_debugInfo;
	public System.Action Action_OnClick_btn_sure;

	private PopMaskClick scri_PopMaskClick;//的mask的对应的脚本
	protected override void _Init(){
		UIEventListener.Get(UB_sure.gameObject).onClick += Respond_btn_sure;
		scri_PopMaskClick = gameObject.GetComponentInChildren<PopMaskClick>();
		if(scri_PopMaskClick != null){
			scri_PopMaskClick.call_back_onMaskClicked = OnSelfMaskClick;
		}
	}
	
	void OnSelfMaskClick(){
	}
	
	/// <summary>
	/// Each label is filled every frame from its string, and labels left unassigned are skipped.
	/// The strings can therefore be set or changed after the panel opens.
	/// </summary>
	protected override void _Update(){
		if (LB_tipInfo != null) {
			LB_tipInfo.text = str_tipInfo;
		}
		if (LB_tipNetExceType != null) {
			LB_tipNetExceType.text = str_tipNetExceType;
		}
		if (LB_debugInfo != null) {
			LB_debugInfo.text = str_debugInfo;
		}
	}

	/// <summary>
	/// The panel closes through the base callback before the caller's action runs, so that action
	/// can open another popup.
	/// </summary>
	void Respond_btn_sure(GameObject go){
		CloseSelf();
		if(Action_OnClick_btn_sure != null){
			Action_OnClick_btn_sure();
		}
	}

	void CloseSelf(){
		this.call_back_closeSelf(selfKeyName);
	}
}
