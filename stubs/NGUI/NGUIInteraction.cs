// Stand-in for NGUI (outside code, not available here): only the members the game calls.
// Events, buttons, inputs, grids, scroll views, springs, tweens and NGUITools.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>A target and a method name (as the inspector wires it), or a callback.</summary>
public class EventDelegate
{
    public delegate void Callback();

    public MonoBehaviour target;
    public string methodName;
    Callback mCallback;

    public EventDelegate() { }
    public EventDelegate(Callback call) { mCallback = call; }
    public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

    public bool Execute()
    {
        if (mCallback != null) { mCallback(); return true; }
        if (target == null || string.IsNullOrEmpty(methodName)) return false;
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            // Only parameterless methods are found here; NGUI's EventDelegate can also call
            // methods that take parameters.
            MethodInfo m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            if (m != null) { m.Invoke(target, null); return true; }
        }
        Debug.LogWarning("EventDelegate: " + target.GetType().Name + " has no method " + methodName + "()");
        return false;
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        // Every delegate stays in the list; NGUI also removes one-shot delegates after they run,
        // which this stub does not support.
        foreach (EventDelegate del in list.ToArray()) if (del != null) del.Execute();
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        // A callback already in the list is added again here; NGUI's Add returns the existing
        // entry instead.
        EventDelegate del = new EventDelegate(callback);
        list.Add(del);
        return del;
    }
}

/// <summary>Forwards the NGUI "OnClick" message of its object to the delegate.</summary>
public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;

    void OnClick() { if (onClick != null) onClick(gameObject); }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}

public class UIButton : MonoBehaviour
{
    public static UIButton current;
    public List<EventDelegate> onClick = new List<EventDelegate>();
    bool mEnabled = true;
    string mNormalSprite;
    string mHoverSprite;

    /// <summary>A disabled button takes no clicks.</summary>
    public bool isEnabled { get { return enabled && mEnabled; } set { mEnabled = value; } }

    /// <summary>The sprite shown in the normal state: setting it changes the object's UISprite.</summary>
    public string normalSprite
    {
        get { return mNormalSprite; }
        set
        {
            mNormalSprite = value;
            UISprite sprite = GetComponent<UISprite>();
            if (sprite != null) sprite.spriteName = value;
        }
    }
    public string hoverSprite { get { return mHoverSprite; } set { mHoverSprite = value; } }

    void OnClick()
    {
        // isEnabled reads only a stored flag and the component's own switch; NGUI's UIButton sets
        // and reads the object's collider instead.
        if (current != null || !isEnabled) return;
        current = this;
        try { EventDelegate.Execute(onClick); }
        finally { current = null; }
    }
}

public class UIImageButton : MonoBehaviour
{
    bool mEnabled = true;
    public bool isEnabled { get { return enabled && mEnabled; } set { mEnabled = value; } }
}

public class UIInput : MonoBehaviour
{
    string mValue = "";
    public string value { get { return mValue; } set { mValue = value ?? ""; } }
}

public class UIPopupList : MonoBehaviour
{
    public List<string> items = new List<string>();
    string mSelectedItem;

    /// <summary>
    /// Setting value only stores the item; NGUI's UIPopupList also fires its onChange delegates
    /// when the selection changes.
    /// </summary>
    public string value { get { return mSelectedItem; } set { mSelectedItem = value; } }

    void Start()
    {
        if (string.IsNullOrEmpty(mSelectedItem) && items.Count > 0) mSelectedItem = items[0];
    }
}

public class UIScrollView : MonoBehaviour
{
    public delegate void OnDragNotification();
    public OnDragNotification onDragFinished;
}

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}

/// <summary>Lays its active children out in cells, row by row (maxPerLine 0: one line).</summary>
public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine = 0;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive = true;

    void Start() { Reposition(); }

    public void AddChild(Transform trans)
    {
        if (trans == null) return;
        trans.parent = transform;
        Reposition();
    }

    public void Reposition()
    {
        int x = 0, y = 0;
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform t = transform.GetChild(i);
            if (hideInactive && !t.gameObject.activeSelf) continue;
            float z = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, cellHeight * -y, z)
                : new Vector3(cellWidth * y, cellHeight * -x, z);
            if (maxPerLine > 0 && ++x >= maxPerLine) { x = 0; ++y; }
            else if (maxPerLine <= 0) ++x;
        }
    }
}

/// <summary>Springs a panel to a local position, shifting its clip offset by as much; strength 0 jumps.</summary>
public class SpringPanel : MonoBehaviour
{
    public Vector3 target = Vector3.zero;
    public float strength = 10f;

    void Update()
    {
        Vector3 before = transform.localPosition;
        float f = strength <= 0f ? 1f : Mathf.Clamp(strength * Time.deltaTime, 0f, 1f);
        Vector3 after = before + (target - before) * f;
        if (Vector3.Distance(after, target) < 0.01f) { after = target; enabled = false; }
        transform.localPosition = after;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null) panel.clipOffset = new Vector2(panel.clipOffset.x - (after.x - before.x), panel.clipOffset.y - (after.y - before.y));
    }

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.enabled = true;
        return sp;
    }
}

/// <summary>Plays once from its first frame, over duration seconds of game time, then calls onFinished.</summary>
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    float mStartTime = -1f;

    void Update()
    {
        // Time.time is scaled game time; NGUI's tweens by default ignore the time scale.
        if (mStartTime < 0f) mStartTime = Time.time;
        float factor = duration > 0f ? (Time.time - mStartTime) / duration : 1f;
        if (factor < 1f) { OnUpdate(factor); return; }
        OnUpdate(1f);
        enabled = false;
        EventDelegate.Execute(onFinished);
    }

    public void AddOnFinished(EventDelegate.Callback del) { EventDelegate.Add(onFinished, del); }

    protected abstract void OnUpdate(float factor);
}

/// <summary>Tweens the alpha of the widget or panel on its object.</summary>
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void OnUpdate(float factor)
    {
        UIRect rect = GetComponent<UIRect>();
        if (rect != null) rect.alpha = Mathf.Lerp(from, to, factor);
    }
}

public static class NGUITools
{
    /// <summary>A blank child on the parent's layer.</summary>
    public static GameObject AddChild(GameObject parent)
    {
        GameObject go = new GameObject("GameObject");
        Attach(go, parent);
        return go;
    }

    /// <summary>A copy of the prefab as a child of parent, at the parent's origin; null without a prefab.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        // A null prefab gives null here; NGUI passes it to Instantiate, which throws.
        if (prefab == null) return null;
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab);
        Attach(go, parent);
        return go;
    }

    static void Attach(GameObject go, GameObject parent)
    {
        if (parent == null) return;
        Transform t = go.transform;
        t.parent = parent.transform;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        go.layer = parent.layer;
    }

    /// <summary>A box collider over the object's widget (if it has no collider yet).</summary>
    public static void AddWidgetCollider(GameObject go)
    {
        if (go == null || go.GetComponent<Collider>() != null) return;
        BoxCollider box = go.AddComponent<BoxCollider>();
        UIWidget w = go.GetComponent<UIWidget>();
        // The box is centred on the object's origin; NGUI centres it on the widget's bounds, which
        // differ when the pivot is off centre, and NGUI also resizes a box collider that is
        // already there.
        if (w != null) box.size = new Vector3(w.width, w.height, 0f);
    }
}

public class NGUIDebug : MonoBehaviour
{
    public static void Log(params object[] objs)
    {
        Debug.Log(string.Join(", ", Array.ConvertAll(objs, o => o == null ? "null" : o.ToString())));
    }
}
