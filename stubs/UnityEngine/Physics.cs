// Stand-in for UnityEngine (outside code, not available here): colliders, raycasts, Camera and Input.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        bool enabledField = true;
        public bool enabled { get { return enabledField; } set { enabledField = value; } }
        public abstract Bounds bounds { get; }
        /// <summary>Distance along the ray to where it enters this collider (0 when it starts inside), or false.</summary>
        internal abstract bool Intersect(Ray ray, out float distance);
    }

    public class BoxCollider : Collider
    {
        Vector3 centerField, sizeField = Vector3.one;
        public Vector3 center { get { return centerField; } set { centerField = value; } }
        public Vector3 size { get { return sizeField; } set { sizeField = value; } }

        /// <summary>The world box around the eight turned and scaled corners.</summary>
        public override Bounds bounds
        {
            get
            {
                var b = new Bounds(transform.TransformPoint(centerField), Vector3.zero);
                for (int i = 0; i < 8; i++)
                    b.Encapsulate(transform.TransformPoint(centerField + Vector3.Scale(sizeField * 0.5f,
                        new Vector3((i & 1) == 0 ? -1f : 1f, (i & 2) == 0 ? -1f : 1f, (i & 4) == 0 ? -1f : 1f))));
                return b;
            }
        }

        /// <summary>Slab test in the collider's own space; the ray parameter is the same there.</summary>
        internal override bool Intersect(Ray ray, out float distance)
        {
            var o = transform.InverseTransformPoint(ray.origin);
            var d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
            Vector3 lo = centerField - sizeField * 0.5f, hi = centerField + sizeField * 0.5f;
            float tIn = float.NegativeInfinity, tOut = float.PositiveInfinity;
            distance = 0f;
            for (int a = 0; a < 3; a++)
            {
                float oa = a == 0 ? o.x : a == 1 ? o.y : o.z, da = a == 0 ? d.x : a == 1 ? d.y : d.z;
                float la = a == 0 ? lo.x : a == 1 ? lo.y : lo.z, ha = a == 0 ? hi.x : a == 1 ? hi.y : hi.z;
                if (Math.Abs(da) < 1e-9f) { if (oa < la - 1e-5f || oa > ha + 1e-5f) return false; continue; }
                float t1 = (la - oa) / da, t2 = (ha - oa) / da;
                tIn = Math.Max(tIn, Math.Min(t1, t2));
                tOut = Math.Min(tOut, Math.Max(t1, t2));
            }
            if (tOut < tIn - 1e-6f || tOut < 0f) return false;
            distance = Math.Max(tIn, 0f);
            return true;
        }
    }

    public class Rigidbody : Component
    {
        bool freeze;
        public bool freezeRotation { get { return freeze; } set { freeze = value; } }
    }

    public struct Ray
    {
        Vector3 o, d;
        public Ray(Vector3 origin, Vector3 direction) { o = origin; d = direction.normalized; }
        public Vector3 origin { get { return o; } }
        public Vector3 direction { get { return d; } }
        public Vector3 GetPoint(float distance) { return o + d * distance; }
        public override string ToString() { return "Origin: " + o + ", Dir: " + d; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        /// <summary>The nearest enabled collider on an active object of the masked layers that the ray passes through.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default(RaycastHit);
            bool found = false;
            foreach (var go in Runtime.AllObjects())
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
                foreach (var c in go.GetComponents<Collider>())
                {
                    if (!c.enabled || !c.Intersect(ray, out float d) || d > maxDistance || (found && d >= hitInfo.distance)) continue;
                    hitInfo = new RaycastHit { collider = c, point = ray.GetPoint(d), distance = d };
                    found = true;
                }
            }
            return found;
        }
    }

    /// <summary>
    /// One projection for every camera: orthographic, from the camera's position along its forward axis, with
    /// orthographicSize world units from the middle of its viewport to the top. Screen z is depth along forward.
    /// </summary>
    public class Camera : Behaviour
    {
        float orthoSize = 5f;
        int mask = -1;
        Rect rectField = new Rect(0f, 0f, 1f, 1f);

        public float orthographicSize { get { return orthoSize; } set { orthoSize = value; } }
        public int cullingMask { get { return mask; } set { mask = value; } }
        public Rect rect { get { return rectField; } set { rectField = value; } }
        public Rect pixelRect { get { return new Rect(rectField.x * Screen.width, rectField.y * Screen.height, rectField.width * Screen.width, rectField.height * Screen.height); } }
        public float aspect { get { var r = pixelRect; return r.height > 0f ? r.width / r.height : 1f; } }

        /// <summary>Enabled cameras on active objects.</summary>
        public static Camera[] allCameras
        {
            get
            {
                return Runtime.AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Camera>())
                    .Where(c => c.enabled).ToArray();
            }
        }

        /// <summary>The enabled camera tagged "MainCamera" (or named "Main Camera"); when there is none, a placeholder
        /// "Main Camera" is made, standing for the scene's one.</summary>
        public static Camera main
        {
            get
            {
                var cam = allCameras.FirstOrDefault(c => c.tag == "MainCamera" || c.name == "Main Camera");
                if (cam != null) return cam;
                var go = new GameObject("Main Camera") { tag = "MainCamera", IsPlaceholder = true };
                return go.AddComponent<Camera>();
            }
        }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            var l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float h = orthoSize * 2f, w = h * aspect;
            return new Vector3(l.x / w + 0.5f, l.y / h + 0.5f, l.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            float h = orthoSize * 2f, w = h * aspect;
            return transform.position + transform.rotation * new Vector3((v.x - 0.5f) * w, (v.y - 0.5f) * h, v.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var v = WorldToViewportPoint(p); var r = pixelRect;
            return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            var r = pixelRect;
            return ViewportToWorldPoint(new Vector3((s.x - r.x) / r.width, (s.y - r.y) / r.height, s.z));
        }
        /// <summary>From the screen point on the camera's plane along its forward axis.</summary>
        public Ray ScreenPointToRay(Vector3 s)
        {
            s.z = 0f;
            return new Ray(ScreenToWorldPoint(s), transform.rotation * Vector3.forward);
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode { None = 0, Escape = 27 }

    /// <summary>Input for the current frame, set by the player through Runtime.TapScreen/Tap/Drag/Key; one finger, mirrored as mouse button 0.</summary>
    public static class Input
    {
        static Vector3 mousePos;
        static readonly bool[] held = new bool[3], down = new bool[3];
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly List<Touch> touchList = new List<Touch>();
        static float axisX, axisY;
        static readonly Queue<Action> planned = new Queue<Action>();
        static bool frameSet;

        public static bool multiTouchEnabled { get; set; } = true;
        public static Vector3 mousePosition { get { return mousePos; } }
        public static bool GetMouseButton(int button) { return button >= 0 && button < 3 && held[button]; }
        public static bool GetMouseButtonDown(int button) { return button >= 0 && button < 3 && down[button]; }
        public static Touch[] touches { get { return touchList.ToArray(); } }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        /// <summary>"Mouse X"/"Mouse Y": this frame's pointer move in pixels times 0.1, as Unity's default axes.</summary>
        public static float GetAxis(string axisName) { return axisName == "Mouse X" ? axisX : axisName == "Mouse Y" ? axisY : 0f; }

        /// <summary>End of frame: this frame's presses end, and the next planned input (if any) is set for the coming frame.</summary>
        public static void NextFrame()
        {
            Array.Clear(down, 0, 3);
            keysDown.Clear();
            axisX = axisY = 0f;
            touchList.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
            for (int i = 0; i < touchList.Count; i++) { var t = touchList[i]; t.phase = TouchPhase.Stationary; touchList[i] = t; }
            frameSet = false;
            if (planned.Count > 0) { planned.Dequeue()(); frameSet = true; }
        }

        /// <summary>Each action sets the input of one coming frame, in order, after what is planned already.</summary>
        internal static void Plan(params Action[] frames)
        {
            foreach (var f in frames)
            {
                if (!frameSet && planned.Count == 0) { f(); frameSet = true; }
                else planned.Enqueue(f);
            }
        }
        internal static void Press(Vector3 pos)
        {
            mousePos = new Vector3(pos.x, pos.y, 0f); held[0] = down[0] = true;
            touchList.Clear();
            touchList.Add(new Touch { position = mousePos, phase = TouchPhase.Began });
        }
        internal static void Move(Vector3 pos)
        {
            var delta = new Vector2(pos.x - mousePos.x, pos.y - mousePos.y);
            axisX = delta.x * 0.1f; axisY = delta.y * 0.1f;
            mousePos = new Vector3(pos.x, pos.y, 0f);
            SetTouch(TouchPhase.Moved);
        }
        internal static void Release(Vector3 pos)
        {
            mousePos = new Vector3(pos.x, pos.y, 0f); held[0] = false;
            SetTouch(TouchPhase.Ended);
        }
        static void SetTouch(TouchPhase phase)
        {
            if (touchList.Count == 0) return;
            var t = touchList[0]; t.position = mousePos; t.phase = phase; touchList[0] = t;
        }
        internal static void KeyPress(KeyCode k) { keysDown.Add(k); }
    }
}
