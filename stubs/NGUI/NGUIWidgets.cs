// Stand-in for NGUI (outside code, not available here): only the members the game calls.
// Widgets, panels, root and camera: values are kept in fields so the player can print them.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>NGUI's list type; only Contains is called (UIAtlas.GetListOfSprites).</summary>
public class BetterList<T> : List<T>
{
}

public abstract class UIRect : MonoBehaviour
{
    public class AnchorPoint
    {
        public float relative = 0f;
        public int absolute = 0;

        public AnchorPoint(float relative) { this.relative = relative; }
    }

    public AnchorPoint topAnchor = new AnchorPoint(1f);

    public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
    public Color color = Color.white;
    protected int mWidth = 100;
    protected int mHeight = 100;
    protected int mDepth = 0;

    public override float alpha { get { return color.a; } set { color.a = value; } }
    public virtual int width { get { return mWidth; } set { mWidth = value < 2 ? 2 : value; } }
    public virtual int height { get { return mHeight; } set { mHeight = value < 2 ? 2 : value; } }
    public int depth { get { return mDepth; } set { mDepth = value; } }
    public Vector2 localSize { get { return new Vector2(width, height); } }

    /// <summary>Bounds of the widget in its own space (pivot at the centre).</summary>
    public virtual Bounds CalculateBounds()
    {
        return new Bounds(Vector3.zero, new Vector3(width, height, 0f));
    }
}

public class UILabel : UIWidget
{
    static readonly Regex colorTags = new Regex(@"\[([0-9a-fA-F]{6}|-)\]");
    public int fontSize = 16;
    string mText = "";

    public string text { get { return mText; } set { mText = value ?? ""; } }

    /// <summary>Size of the printed text: the label's width wraps it (a CJK glyph is fontSize wide,
    /// any other glyph half of it); each line is fontSize high; [RRGGBB] and [-] tags print nothing.</summary>
    public override Bounds CalculateBounds()
    {
        string plain = colorTags.Replace(mText, "");
        float lineW = 0f, maxW = 0f;
        int lines = plain.Length > 0 ? 1 : 0;
        foreach (char c in plain)
        {
            if (c == '\n') { lines++; lineW = 0f; continue; }
            float w = c >= 0x2E80 ? fontSize : fontSize * 0.5f;
            if (lineW + w > width && lineW > 0f) { lines++; lineW = 0f; }
            lineW += w;
            if (lineW > maxW) maxW = lineW;
        }
        return new Bounds(Vector3.zero, new Vector3(maxW, lines * fontSize, 0f));
    }
}

public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UIAtlas : MonoBehaviour
{
    /// <summary>Names of the sprites the atlas holds (filled by whoever makes the atlas).</summary>
    public List<string> spriteList = new List<string>();

    public BetterList<string> GetListOfSprites()
    {
        BetterList<string> list = new BetterList<string>();
        list.AddRange(spriteList);
        return list;
    }
}

public class UIPanel : UIRect
{
    public enum Clipping { None, SoftClip }

    public Clipping clipping = Clipping.None;
    public int depth = 0;
    public Vector4 baseClipRegion = new Vector4(0f, 0f, 300f, 200f);
    public Vector2 clipOffset = Vector2.zero;
    float mAlpha = 1f;

    public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp(value, 0f, 1f); } }
    public float width { get { return GetViewSize().x; } }

    /// <summary>The clip region's size when clipping, else the screen's.</summary>
    public Vector2 GetViewSize()
    {
        if (clipping != Clipping.None) return new Vector2(baseClipRegion.z, baseClipRegion.w);
        return new Vector2(Screen.width, Screen.height);
    }
}

public class UIRoot : MonoBehaviour
{
    public int manualWidth = 1280;
    public int manualHeight = 720;
}

[RequireComponent(typeof(Camera))]
public class UICamera : MonoBehaviour
{
    static readonly List<UICamera> list = new List<UICamera>();
    static Camera mEventCamera;

    /// <summary>The camera of the event being handled; outside events the first active UI camera,
    /// else the main camera.</summary>
    public static Camera currentCamera
    {
        get
        {
            if (mEventCamera != null) return mEventCamera;
            foreach (UICamera c in list)
                if (c != null && c.enabled && c.gameObject.activeInHierarchy) return c.GetComponent<Camera>();
            return Camera.main;
        }
        set { mEventCamera = value; }
    }

    void OnEnable() { list.Add(this); }
    void OnDisable() { list.Remove(this); }
}

public class UIProgressBar : MonoBehaviour
{
    float mValue = 1f;
    public float value { get { return mValue; } set { mValue = Mathf.Clamp(value, 0f, 1f); } }
}
