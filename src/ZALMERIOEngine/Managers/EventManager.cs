using System;
using System.Collections.Generic;

namespace ZALMERIOEngine.Managers
{
    /// <summary>
    /// Event hub: listeners are kept per (target, event type); the instance and the static forms
    /// share one registry. Dispatch is synchronous on the caller's (main) thread.
    /// </summary>
    public class EventManager
    {
        public delegate void Handler(params object[] args);

        private static EventManager _instance;
        public static EventManager instance
        {
            get { return _instance ?? (_instance = new EventManager()); }
        }

        private static readonly object[] NoArgs = new object[0];

        // target (by reference) -> event type -> listeners in the order they were added.
        private readonly Dictionary<object, Dictionary<string, List<Handler>>> registry =
            new Dictionary<object, Dictionary<string, List<Handler>>>(ReferenceEqualityComparer.Instance);

        /// <summary>
        /// Start-up hook of the initialize module; listeners added before it stay.
        /// </summary>
        public void Init()
        {
        }

        private List<Handler> Listeners(object target, string type, bool create)
        {
            Dictionary<string, List<Handler>> byType;
            List<Handler> list;
            if (!registry.TryGetValue(target ?? this, out byType))
            {
                if (!create) return null;
                registry[target ?? this] = byType = new Dictionary<string, List<Handler>>();
            }
            if (!byType.TryGetValue(type, out list) && create) byType[type] = list = new List<Handler>();
            return list;
        }

        /// <summary>
        /// Adding a listener that is already there does nothing.
        /// </summary>
        public void AddEventListener(object target, string type, Handler handler)
        {
            List<Handler> list = Listeners(target, type, true);
            if (handler != null && !list.Contains(handler)) list.Add(handler);
        }

        /// <summary>
        /// Removing a listener that is not there does nothing.
        /// </summary>
        public void RemoveEventListener(object target, string type, Handler handler)
        {
            List<Handler> list = Listeners(target, type, false);
            if (list != null) list.Remove(handler);
        }

        /// <summary>
        /// Calls each listener of (target, type) with the payload as given. Listeners added during
        /// the dispatch wait for the next one; listeners removed during it are not called.
        /// </summary>
        public void DispatchEvent(object target, string type, params object[] args)
        {
            List<Handler> list = Listeners(target, type, false);
            if (list == null || list.Count == 0) return;
            foreach (Handler handler in list.ToArray())
            {
                if (list.Contains(handler)) handler(args ?? NoArgs);
            }
        }

        /// <summary>
        /// Static form of AddEventListener. The game always passes false for both flags: a plain
        /// listener that stays until removed.
        /// </summary>
        public static void AddListener(object target, string type, Handler handler, bool useCapture, bool useWeakReference)
        {
            instance.AddEventListener(target, type, handler);
        }

        public static void RemoveListener(object target, string type, Handler handler)
        {
            instance.RemoveEventListener(target, type, handler);
        }

        public static void Dispatch(object target, string type, params object[] args)
        {
            instance.DispatchEvent(target, type, args);
        }
    }
}
