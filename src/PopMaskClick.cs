/*
 * Full-screen mask placed behind a popup by PanelUI_Base, which fills selfAlpha, panelDepth and
 * ins_PanelUI_Base before Start reads them. Start sizes the mask texture and collider to the
 * UIRoot's manual resolution and subscribes to TOUCH_specifiedUI. When a touch's target is
 * maskObj, the optional callback set by the owning panel runs.
 */
using UnityEngine;
using ZALMERIOEngine;
using ZALMERIOEngine.Managers;
using ZALMERIOEngine.DynamicLoad;
public class PopMaskClick : MonoBehaviour
{
	public GameObject maskObj;
	[HideInInspector]
	public float selfAlpha;
	[HideInInspector]
	public int panelDepth;
	[HideInInspector]
	public PanelUI_Base ins_PanelUI_Base;

	public Call_Back_MaskBeClicked call_back_onMaskClicked {
		get;
		set;
	}
	
	void Start ()
	{
		// Unsubscribed in OnDestroy, so pooled or destroyed masks stop receiving touches.
		EventManager.instance.AddEventListener(EventManager.instance,"TOUCH_specifiedUI",OnTouchMask);

		UITexture ut_mask = maskObj.GetComponent<UITexture> ();
		ut_mask.alpha = selfAlpha;//由该单元初始化时确定

		UIRoot ins_uiRoot = Scene.Instance.uiRoot2D.GetComponent<UIRoot>();
		ut_mask.width = ins_uiRoot.manualWidth;
		ut_mask.height = ins_uiRoot.manualHeight;

		BoxCollider selfBoxCollider = maskObj.collider as BoxCollider;
		selfBoxCollider.size = new Vector3 (ins_uiRoot.manualWidth,ins_uiRoot.manualHeight,0);

		//由该单元初始化时确定
		gameObject.GetComponent<UIPanel>().depth = panelDepth;
	}
	void OnDestroy(){
		EventManager.instance.RemoveEventListener(EventManager.instance,"TOUCH_specifiedUI",OnTouchMask);
	}
	void OnTouchMask (params object[] args)
	{
		if (args != null) {
			// The payload is the TouchedObject that TouchWatcher dispatches with this event.
			TouchedObject touched = args [0] as TouchedObject;
			if(touched.touchTarget == maskObj){//当点击了遮罩
				if(call_back_onMaskClicked != null){
					call_back_onMaskClicked();
				}
			}
		}
	}
	public delegate void Call_Back_MaskBeClicked();
}
