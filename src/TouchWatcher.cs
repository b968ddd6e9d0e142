/*
 * Turns each mouse press, or each touch in its Began phase, into raycasts and EventManager events.
 * Every check first sends ClickLiberty_oneClick. Every camera except the main one then casts
 * against the UI layers, and the first hit sends TOUCH_specifiedUI with a TouchedObject. With no
 * UI hit, the main camera casts against Default and Meteor and sends TOUCH_DefaultObject. If that
 * misses too, ClickLiberty_notHit carries the last UI world position.
 */
using UnityEngine;
using ZALMERIOEngine.Managers;

public class TouchWatcher : MonoBehaviour {
	//从相机到世界的射线的长度
	public int rayDistance = 1000;
	
	//世界坐标下的射线对准位置
	Vector3 rayUITouchPos = Vector3.zero;
	
	public bool isMutiTouch = true;//是否多点触摸

	LayerMask mask_UICameraLayer {
		get {
			// Bitmask over the four popup and UI layers, used for the non-main camera rays.
			return (1<<LayerMask.NameToLayer("PopTipBoard")
				|1 << LayerMask.NameToLayer("PopTipBoard_socket")
				|1 << LayerMask.NameToLayer("SystemTipBoard")
				|1 << LayerMask.NameToLayer("UI")
				);
		}
	}
	LayerMask mask_MainCameraLayer {
		get {
			return (1<<LayerMask.NameToLayer("Default")
				|1 << LayerMask.NameToLayer("Meteor")
				);
		}
	}

	/// <summary>
	/// called when instatiated
	/// </summary>
	private void Awake()
	{
		// Applied once, so changing isMutiTouch later has no effect.
		Input.multiTouchEnabled = isMutiTouch;
	}

	/// <summary>
	/// called every frame
	/// </summary>
	private void Update()
	{
		Vector3 touchPos = Vector3.zero;
		// In a frame with a mouse press, touches are not checked.
		if (Input.GetMouseButtonDown(0))
		{
			touchPos = Input.mousePosition;
			touchChecker(touchPos);
		} else {
			multiTouchChecker();
		}
	}

	//多点触发接受检查
	private void multiTouchChecker() {
		Touch[] touches = Input.touches;
		if (touches == null || touches.Length == 0) {
			return;
		}
		for (int i = 0; i < touches.Length; i++) {
			Touch t = touches[i];
			// Only fingers that start this frame are checked, and each one is handled on its own.
			if (t.phase == TouchPhase.Began) {
				Vector3 touchPos = Input.touches[i].position;
				touchChecker(touchPos);
			}
		}
	}

	//根据触碰位置检测触碰目标
	private void touchChecker(Vector3 touchPos) {
		EventManager.instance.DispatchEvent(EventManager.instance,"ClickLiberty_oneClick");
		// A position of exactly (0,0,0) is ignored, so a press at the screen's bottom-left corner
		// triggers only ClickLiberty_oneClick.
		if (!touchPos.Equals(Vector3.zero)){
			bool noUITouch = true;//判断点击结果是否为NGUI
			Camera curCamera;
			Ray cameraToWorldRay;//创建一个从相机到屏幕此点的一条射线

			RaycastHit hit;//射线的碰撞检测

			// The first non-main camera whose ray hits a UI collider wins, and the loop stops
			// there.
			foreach (Camera cam in Camera.allCameras) {
				if (cam != Camera.main) {
					curCamera = cam;
					cameraToWorldRay = curCamera.ScreenPointToRay(touchPos);
					if (curCamera.tag == "UIRootCAM") {
						//根据点击位置，获取当前鼠标所点击的UI对应的世界坐标
						rayUITouchPos = NGUIPosTool.instance.ScreenToNGUIWorldPos(touchPos);
					}
					
					// Every non-main camera uses the same UI layer mask and rayDistance.
					Physics.Raycast(cameraToWorldRay, out hit, rayDistance, mask_UICameraLayer.value);
					if (hit.collider != null) {
						TouchedObject o = new TouchedObject();
						o.hitInfo = hit;
						o.touchedUIPosition = rayUITouchPos;
						o.touchTarget = hit.collider.gameObject;
						EventManager.instance.DispatchEvent(EventManager.instance,"TOUCH_specifiedUI",o);
						noUITouch = false;//点击结果为NGUI
						break;
					}
				}
			}
			if (noUITouch) {
				bool havTouch = false;//判断是否为触碰碰撞
				havTouch = FindTouchObj(touchPos);
				if (!havTouch) {
					EventManager.instance.DispatchEvent(EventManager.instance,"ClickLiberty_notHit",rayUITouchPos);
				}
			}
		}
	}

	//根据触碰参数寻找触碰事件令牌
	private bool FindTouchObj(Vector3 touchPos){
		Ray cameraToWorldRay;
		RaycastHit hit;
		string eventType = string.Empty;
		
		cameraToWorldRay = Camera.main.ScreenPointToRay(touchPos);
		// The main camera is cast against only after every UI ray missed.
		Physics.Raycast(cameraToWorldRay, out hit, rayDistance, (int)mask_MainCameraLayer);

		if (hit.collider != null) {
			eventType = "TOUCH_DefaultObject";
		}
		if (eventType != string.Empty) {
			TouchedObject o = new TouchedObject();
			o.hitInfo = hit;
			o.touchedUIPosition = rayUITouchPos;
			o.touchTarget = hit.collider.gameObject;
			EventManager.instance.DispatchEvent(EventManager.instance,eventType,o);
		}

		// True exactly when the main-camera ray hit something and TOUCH_DefaultObject was sent.
		return (eventType==string.Empty)?false:true;
	}
}
/// <summary>
/// Event payload: the raycast hit, the UI world position from the UIRootCAM conversion, and the hit
/// GameObject that PopMaskClick compares with its mask.
/// </summary>
class TouchedObject{
	public RaycastHit hitInfo;
	public Vector3 touchedUIPosition;
	public GameObject touchTarget;
}
