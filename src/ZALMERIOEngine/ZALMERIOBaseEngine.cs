using UnityEngine;

namespace ZALMERIOEngine
{
    /// <summary>
    /// Base of the game's Engine behaviour on the first scene's object: a per-frame hook and the
    /// way out of the app.
    /// </summary>
    public class ZALMERIOBaseEngine : MonoBehaviour
    {
        /// <summary>
        /// Set when the engine runs with full logging.
        /// </summary>
        public static bool IS_DEBUG;

        void Update()
        {
            OnUpdate();
        }

        /// <summary>
        /// Called once a frame.
        /// </summary>
        protected virtual void OnUpdate()
        {
        }

        /// <summary>
        /// Asked to leave the app; the base leaves at once, a subclass may first say goodbye.
        /// </summary>
        public virtual void ReadyDelayQuit()
        {
            QuitGame();
        }

        protected void QuitGame()
        {
            Application.Quit();
        }
    }
}
