/*
 * Each frame, stacks the active children top to bottom and resizes this widget to their combined
 * height.
 */
using UnityEngine;

public class PrizeInfos : MonoBehaviour {
    void Start() {
    }
    void Update() {
        float itemH = 0;
        float totalH = 0;
        Vector3 v3 = Vector3.zero;
        for (int i = 0; i < transform.childCount; i++) {
            Transform item = transform.GetChild(i);
            if(item == null)
                continue;

            if(i == 0) {
                // The first child's position is the anchor, even when that child is inactive.
                v3 = item.localPosition;
            }

            if(item.gameObject.activeSelf) {
                itemH = item.GetComponent<UIWidget>().localSize.y;
                totalH += itemH;

                item.localPosition = v3;
                // Inactive children take no space. Example: first child at y=0 with height 40 puts
                // the next active child at y=-40.
                v3 = new Vector3(item.localPosition.x, item.localPosition.y - itemH, item.localPosition.z);
            }
        }

        UIWidget UIW = GetComponent<UIWidget>();
        // Fits the active children: the sum of their heights.
        UIW.height = (int)totalH;
    }
}
