/*
 * Stacks the active children of this transform from top to bottom, starting at child 0's local
 * position, placing each one directly below the previous by its UIWidget height. It then sets this
 * object's widget height to the summed heights. A child that has its own ItemsUpdateLayout is laid
 * out first, so nested lists report their final height.
 */
using UnityEngine;

public class ItemsUpdateLayout : MonoBehaviour {

    public void UpdateLayout()
    {
        Transform tempTrans;
        float totalHeight = 0;
        float tempItemHeight = 0;
        Vector3 tempLocalPos = Vector3.zero;
        for (int i = 0; i < this.transform.childCount; i++)
        {
            tempTrans = this.transform.GetChild(i);
            if (tempTrans == null)
            {
                continue;
            }
            if (tempTrans.gameObject.activeSelf)
            {
                // If child 0 is inactive, stacking starts at Vector3.zero instead of its position.
                if (i == 0)
                {
                    tempLocalPos = tempTrans.localPosition;
                }
                if (tempTrans.GetComponent<ItemsUpdateLayout>() != null)
                {
                    tempTrans.GetComponent<ItemsUpdateLayout>().UpdateLayout();
                }
                // Every active child must carry a UIWidget. Example: heights 40 and 30 with child
                // 0 at y=0 place the second child at y=-40, for a total of 70.
                tempItemHeight = tempTrans.GetComponent<UIWidget>().localSize.y;
                totalHeight += tempItemHeight;
                tempTrans.localPosition = tempLocalPos;
                tempLocalPos = new Vector3(tempTrans.localPosition.x, tempTrans.localPosition.y - tempItemHeight, tempTrans.localPosition.z);

            }
        }

        UIWidget tempWidget = GetComponent<UIWidget>();
        if (tempWidget != null)
        {
            // The summed height is truncated to an int.
            tempWidget.height = (int)totalHeight;
        }
    }
}
