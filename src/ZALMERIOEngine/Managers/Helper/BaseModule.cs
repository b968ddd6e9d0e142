using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace ZALMERIOEngine.Managers.Helper
{
    /// <summary>
    /// A game module: ModuleManager makes it, loads its scene (when it names one), then calls
    /// _Start; _Dispose runs when the module is left.
    /// </summary>
    public class BaseModule
    {
        protected IFacade facade = Facade.Instance;

        /// <summary>
        /// The data given to ModuleManager.GotoModule.
        /// </summary>
        protected internal object _data;

        /// <summary>
        /// Scene to load on entering; null stays in the scene already loaded.
        /// </summary>
        public readonly string sceneName;

        internal bool started;

        public BaseModule(string sceneName)
        {
            this.sceneName = sceneName;
        }

        protected virtual void _Start()
        {
        }

        protected virtual void _Dispose()
        {
        }

        internal void Begin()
        {
            started = true;
            _Start();
        }

        internal void End()
        {
            if (!started) return;
            started = false;
            _Dispose();
        }
    }
}
