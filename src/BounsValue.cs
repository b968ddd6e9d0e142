/*
 * Logs collider bounds at startup and, on touch, measures how high the hit sits within the touched
 * collider's bounds to choose a log message.
 */
using UnityEngine;
using ZALMERIOEngine.Log;
using ZALMERIOEngine.Data;

public class BounsValue : MonoBehaviour {
	// Use this for initialization
	private void Start () {
		Logger.Log ("transform position:" + transform.position);

		Logger.Log ("hit center:" + this.collider.bounds.center);
		Logger.Log ("hit size:" + this.collider.bounds.size);
	}
	
	private void OnDestory(){
	}

	private void Update () {
	}

	private void OnLayerTouch(params object[] args){
		TouchedObject touchedObject = args[0] as TouchedObject;

		if (touchedObject.touchTarget != null) {
			Logger.Log("hit name:"+touchedObject.touchTarget.name);
			Logger.Log("hit center:" + touchedObject.touchTarget.collider.bounds.center);
			Logger.Log("hit size:" + touchedObject.touchTarget.collider.bounds.size);

			Bounds bound = touchedObject.hitInfo.collider.bounds;
			// Point at the bottom of the bounds, straight below the hit in x and z.
			Vector3 undersidePosi = new Vector3(touchedObject.hitInfo.point.x,bound.center.y - bound.extents.y,touchedObject.hitInfo.point.z);
			// Only y differs from the hit point, so this is the hit's height above the bottom of
			// the bounds.
			float dis = (touchedObject.hitInfo.point - undersidePosi).magnitude;
			// Height fraction: a hit 0.4 above the bottom of a 2-unit-tall collider gives 0.2,
			// which takes the first branch.
			float judgeNum = dis/bound.size.y;
			#region 击中头部
			if(judgeNum <= 0.25f){
				Logger.Log("hit the head:"+touchedObject.touchTarget.name);
			}
			#endregion
			#region 击中对象的其他部分
			else if(judgeNum > 0.25f){
				float defaultDis = 10;
				// Scales the fraction above 0.25 by 10, so 0.75 gives 5.
				float nextDis = (judgeNum-0.25f)*defaultDis;
				Logger.Log("hit disLightYear:"+nextDis);
			}
			#endregion
		}
		
	}

}
