using UnityEngine;
using ZALMERIOEngine;
/// <summary>
/// Confirmation popup with confirm and cancel. Both close the panel first, then run their optional
/// action. Only the confirm button is wired in _Init. Respond_btn_cancle is public and takes no
/// arguments.
/// </summary>
public class TipBoard_quitGame : PanelUI_Base {
	public UIButton UB_sure;
	public UIButton UB_cancle;
	public UILabel LB_tipInfo;
	public System.Action Action_OnClick_btn_sure;
	public System.Action Action_OnClick_btn_cancle;

	/// <summary>
	/// Same mask wiring as the other popups; the assigned handler does nothing, so clicks on the
	/// mask leave the panel open.
	/// </summary>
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

	protected override void _Update(){
	}
	
	void Respond_btn_sure(GameObject go){
		CloseSelf();
		if(Action_OnClick_btn_sure != null){
			Action_OnClick_btn_sure();
		}
	}
	/// <summary>
	/// Not subscribed in this class; it closes the panel the same way as the confirm handler.
	/// </summary>
	public void Respond_btn_cancle(){
		CloseSelf();
		if(Action_OnClick_btn_cancle != null){
			Action_OnClick_btn_cancle();
		}
	}
	void CloseSelf(){
		this.call_back_closeSelf(selfKeyName);
	}
}
