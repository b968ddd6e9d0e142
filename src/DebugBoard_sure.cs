/*
 * Debug popup with one confirm button. It shows str_tipInfo, and the button closes the panel
 * before it runs the caller's optional action.
 */
using UnityEngine;
using ZALMERIOEngine;
public class DebugBoard_sure : PanelUI_Base {
	
	[HideInInspector]
	public string str_tipInfo = string.Empty;


	
	public UIButton UB_sure;
	public UILabel LB_tipInfo;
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
	/// The label is copied from str_tipInfo every frame, so the string can be set after the panel
	/// is created and still show.
	/// </summary>
	protected override void _Update(){
		if (LB_tipInfo != null) {
			LB_tipInfo.text = str_tipInfo;
		}
	}

	/// <summary>
	/// The panel is closed through the base callback before Action_OnClick_btn_sure runs.
	/// </summary>
	void Respond_btn_single(GameObject go){
		CloseSelf();
		if(Action_OnClick_btn_sure != null){
			Action_OnClick_btn_sure();
		}
	}
	
	void CloseSelf(){
		this.call_back_closeSelf(selfKeyName);
	}
}
