using UnityEngine;
using ZALMERIOEngine;
/// <summary>
/// One-button notice that shows a message and debug text. When isSystemQuit is set, it keeps itself
/// open after the button is pressed.
/// </summary>
public class TipBoard_sure : PanelUI_Base {
	[HideInInspector]
	public string str_tipInfo = string.Empty;
	[HideInInspector]
	public string str_debugInfo = string.Empty;

	public UIButton UB_sure;
	public UILabel LB_tipInfo;
	public UILabel LB_debugInfo;
	public System.Action Action_OnClick_btn_sure;

	private PopMaskClick scri_PopMaskClick;//的mask的对应的脚本
	protected override void _Init(){
		UIEventListener.Get(UB_sure.gameObject).onClick += Respond_btn_single;
		scri_PopMaskClick = gameObject.GetComponentInChildren<PopMaskClick>();
		if(scri_PopMaskClick != null){
			scri_PopMaskClick.call_back_onMaskClicked = OnSelfMaskClick;
		}
	}
	
	void OnSelfMaskClick(){
	}

	/// <summary>
	/// Both labels are copied from their strings every frame, so late changes still show.
	/// </summary>
	protected override void _Update(){
		if (LB_tipInfo != null) {
			LB_tipInfo.text = str_tipInfo;
		}
		if (LB_debugInfo != null) {
			LB_debugInfo.text = str_debugInfo;
		}
	}

	void Respond_btn_single(GameObject go){
		// When isSystemQuit is true, the panel stays open and the button is disabled, so further
		// presses are ignored. The action runs in both cases.
		if(!isSystemQuit){
			CloseSelf ();
		}else{
			UB_sure.isEnabled = false;
		}
		if(Action_OnClick_btn_sure != null){
			Action_OnClick_btn_sure();
		}
	}

	void CloseSelf(){
		this.call_back_closeSelf(selfKeyName);
	}
}
