/*
 * Builds NGUI content at runtime. Label children are cloned from a prefab under a parent, one per
 * prize tag, and the helpers below turn objects into clickable buttons, stack them vertically and
 * forward their drags to a scroll view. The list builders return null instead of an empty list
 * when the input is null or empty.
 */
using Common.Base;
using Managers;
using Managers.ModuleData;
using JsonParserClass = Managers.ModuleData.JsonParserClass;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UI操作相关工具
/// </summary>
public static class UITools
{
    public static List<GameObject> AddChildrenLabel(List<JsonParserClass.PrizeTag> prizeTagList, GameObject parent, GameObject prefab)
    {
        if (prizeTagList == null || prizeTagList.Count <= 0) return null;
        if (parent == null || prefab == null) return null;

        List<GameObject> go_List = new List<GameObject>();
        if (go_List == null) return null;

        foreach (JsonParserClass.PrizeTag prizeTag in prizeTagList)
        {
            // A tag with empty text produces no child and is left out of the returned list, so the
            // list can be shorter than the tag list.
            GameObject go = UITools.AddChildLabel(text: prizeTag.tagValue, parent: parent, prefab: prefab);
            if (go == null) continue;
            // The child is named "n" plus the tag id, so id 12 gives "n12".
            go.name = "n" + prizeTag.id;//显示生成的宝贝奖励资源里边的道具后命名方便识别，不要也可以
            go_List.Add(go);
        }

        return go_List;
    }

    public static GameObject AddChildLabel(string text, GameObject parent, GameObject prefab)
    {
        if (string.IsNullOrEmpty(text)) return null;
        if (parent == null || prefab == null) return null;

        GameObject go = NGUITools.AddChild(parent: parent, prefab: prefab);
        if (go == null) return null;

        // Only the first UILabel in the new object's hierarchy gets the text; a prefab without a
        // label still returns the object, unlabelled.
        UILabel label = go.GetComponentInChildren<UILabel>();
        if (label != null)
        {
            label.text = text;
        }
        return go;
    }
    public static List<GameObject> AddChildrenLabel(List<JsonParserClass.PrizeTag> prizeTagList, GameObject parent, string prefabPath)
    {
        // The path is resolved with Resources.Load, so it is relative to a Resources folder; a
        // missing prefab returns null.
        GameObject prefab = Resources.Load(prefabPath) as GameObject;
        if (prefab == null) return null;
        return UITools.AddChildrenLabel(prizeTagList: prizeTagList, parent: parent, prefab: prefab);
    }

    /// <summary>
    /// 创建可点击的按钮
    /// </summary>
    /// <param name="btnCallback">回调函数</param>
    public static void CreateButoon(GameObject go, UIEventListener.VoidDelegate btnCallback)
    {
        if (go == null) return;
        // The collider is added first so the button can receive clicks. The callback is appended
        // with +=, so calling this twice on one object registers the callback twice.
        NGUITools.AddWidgetCollider(go);

        UIButton btn = go.AddComponent<UIButton>();
        if (btn != null)
        {
            //给Btn登记回调
            UIEventListener.Get(btn.gameObject).onClick += btnCallback;
        }
    }

    /// <summary>
    /// 将所给的Go列表中Go依次摆放开来并赋予偏移量
    /// </summary>
    public static void AdjustLocation(List<GameObject> goList, Vector3 offset)
    {
        int height = 0;
        Vector3 location = Vector3.zero; Vector3 nextLocation = Vector3.zero;
        foreach (GameObject go in goList)
        {
            UIWidget widget = go.GetComponent<UIWidget>();
            // Each object goes where the previous one ended: the next position is this one minus
            // the offset and its own widget height. With offset (0,10,0) and heights 40 and 30,
            // the first object sits at 0, the second at -50 and a third at -80. Every object needs
            // a UIWidget.
            go.transform.localPosition = nextLocation;
            nextLocation = go.transform.localPosition - (offset + new Vector3(0, widget.height, 0));
            height += widget.height;
        }
    }

    /// <summary>
    /// 添加UIDragScrollView组件的Go会自动将Drap事件转发到指定的滚动面板中
    /// </summary>
    public static void AttachDragScrollView(GameObject go, UIScrollView scrollView)
    {
        if (go == null) return;
        UIDragScrollView dragScrollView = go.AddComponent<UIDragScrollView>();
        if (dragScrollView == null) return;
        dragScrollView.scrollView = scrollView;
    }
}
