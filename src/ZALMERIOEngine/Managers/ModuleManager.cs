using System;
using UnityEngine;
using ZALMERIOEngine.Managers.Helper;

namespace ZALMERIOEngine.Managers
{
    /// <summary>
    /// Switches between game modules: the module left is disposed, the new one is made from its
    /// type and started, after its scene is loaded when it names one.
    /// </summary>
    public class ModuleManager
    {
        private static ModuleManager _instance;
        public static ModuleManager instance
        {
            get { return _instance ?? (_instance = new ModuleManager()); }
        }

        /// <summary>
        /// Whether GotoModule may enter the module type that is already current.
        /// </summary>
        public bool canGotoSameModule;

        public BaseModule currentModule { get; private set; }

        // The module whose scene is being loaded; it starts when that scene's Scene wakes.
        private BaseModule waitingModule;

        /// <summary>
        /// Enters a module of the given type with its data. The last two arguments (a loading
        /// transition and whether to show it) have nothing to show here and are not used.
        /// Safe to call from inside a module's _Start: the newer call wins.
        /// </summary>
        public void GotoModule(Type moduleType, object data = null, object transition = null, bool showLoading = false)
        {
            if (moduleType == null || !typeof(BaseModule).IsAssignableFrom(moduleType))
            {
                Debug.LogError("ModuleManager: no module type " + moduleType);
                return;
            }
            if (!canGotoSameModule && currentModule != null && currentModule.GetType() == moduleType) return;

            BaseModule module = (BaseModule)Activator.CreateInstance(moduleType);
            module._data = data;
            BaseModule left = currentModule;
            currentModule = module;
            waitingModule = null;
            if (left != null) left.End();

            if (string.IsNullOrEmpty(module.sceneName))
            {
                module.Begin();
                return;
            }
            waitingModule = module;
            Application.LoadLevel(module.sceneName);
        }

        /// <summary>
        /// Called by a Scene as it wakes: starts the module that was waiting for its scene.
        /// </summary>
        internal void OnSceneAwake(Scene scene)
        {
            BaseModule module = waitingModule;
            if (module == null || module != currentModule) return;
            waitingModule = null;
            module.Begin();
        }
    }
}
