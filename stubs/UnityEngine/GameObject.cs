// Stand-in for UnityEngine (outside code, not available here): GameObject, with the placeholder rules for scenes and prefabs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true;
        internal bool dontDestroy;
        /// <summary>Stands for an object of an unwritten scene or prefab: components are added on first ask.</summary>
        internal bool IsPlaceholder;
        /// <summary>A prefab held by Resources: never awakened nor updated, only cloned.</summary>
        internal bool IsAsset;
        internal int fillDepth;

        public string tag = "Untagged";
        public int layer;

        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (var t in components) AddComponent(t);
        }
        internal GameObject(string name, bool asset)
        {
            objName = name;
            IsAsset = asset;
            Attach(new Transform());
            if (!asset) Runtime.roots.Add(transform);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfField; } }
        public bool activeInHierarchy
        {
            get { return !IsAsset && !destroyed && activeSelfField && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        public Collider collider { get { return GetComponent<Collider>(); } }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
        }

        public void SetActive(bool value)
        {
            if (activeSelfField == value) return;
            if (value)
            {
                activeSelfField = true;
                Awaken();
            }
            else
            {
                var was = ActiveSet();
                activeSelfField = false;
                Disable(was);
            }
        }

        internal List<GameObject> ActiveSet() { return Hierarchy().Where(g => g.activeInHierarchy).ToList(); }

        /// <summary>OnDisable, and coroutines stopped, for objects of the set that are no longer active.</summary>
        internal static void Disable(List<GameObject> was)
        {
            foreach (var g in was)
            {
                if (g.activeInHierarchy) continue;
                foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
                {
                    Runtime.StopCoroutinesOf(mb);
                    mb.SendEnabled(false);
                }
            }
        }

        /// <summary>Awake and OnEnable for every behaviour of this hierarchy that is active now.</summary>
        internal void Awaken()
        {
            if (!activeInHierarchy || Runtime.suspended > 0) return;
            foreach (var g in Hierarchy().ToList())
            {
                if (!g.activeInHierarchy) continue;
                foreach (var mb in g.components.OfType<MonoBehaviour>().ToList()) mb.Wake();
            }
        }

        /// <summary>This object and every descendant, depth-first.</summary>
        internal IEnumerable<GameObject> Hierarchy()
        {
            yield return this;
            foreach (var c in transform.children.ToList())
                foreach (var g in c.gameObject.Hierarchy()) yield return g;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(r.m_Type0.IsInstanceOfType)) AddComponent(r.m_Type0);
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (IsPlaceholder) Runtime.FillFields(c);
            if (c is MonoBehaviour mb && activeInHierarchy && Runtime.suspended == 0) mb.Wake();
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (type.IsInstanceOfType(c)) return c;
            return Placeheld(type);
        }

        /// <summary>On a placeholder, a component of that type added on first ask (an abstract type by the table's
        /// "concrete" stand-in, Collider -> BoxCollider); null elsewhere.</summary>
        Component Placeheld(Type type)
        {
            if (!IsPlaceholder || destroyed || !typeof(Component).IsAssignableFrom(type)) return null;
            var t = Runtime.Concrete(type);
            return t == null ? null : AddComponent(t);
        }

        /// <summary>The component whose type has that name (never added on a placeholder).</summary>
        public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }

        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        /// <summary>The first T in this hierarchy; on a placeholder that has none, a T added on the object itself.</summary>
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            foreach (var g in Hierarchy())
            {
                if (!includeInactive && !g.activeInHierarchy) continue;
                foreach (var c in g.components) if (c is T t) return t;
            }
            return (includeInactive || activeInHierarchy) && Placeheld(typeof(T)) is T added ? added : default(T);
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return Hierarchy().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null); }
        public void SendMessage(string methodName, object value)
        {
            foreach (var mb in components.OfType<MonoBehaviour>().ToList()) mb.Message(methodName, value);
        }

    }
}
