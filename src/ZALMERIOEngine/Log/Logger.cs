using UnityEngine;

namespace ZALMERIOEngine.Log
{
    /// <summary>
    /// Global log levels, from the least to the most verbose; the lower-case and mixed-case
    /// spellings the code uses are the same values.
    /// </summary>
    public enum LogLevel
    {
        NORMAL = 0,
        INFO = 1,
        DEBUG = 2,
        debug = DEBUG,
        ALL = 3,
        All = ALL,
    }

    /// <summary>
    /// The game's logger: every line goes through UnityEngine.Debug tagged with
    /// GameConfig.GAME_LOG_TAG, which is what OutLog keeps for its file. Callers test LOG_LEVEL
    /// themselves for their verbose lines.
    /// </summary>
    public static class Logger
    {
        public static LogLevel LOG_LEVEL = LogLevel.NORMAL;

        public static void Log(object message, object context = null)
        {
            UnityEngine.Debug.Log("[" + GameConfig.GAME_LOG_TAG + "] " + message);
        }

        public static void Error(object message, object context = null)
        {
            UnityEngine.Debug.LogError("[" + GameConfig.GAME_LOG_TAG + "] " + message);
        }
    }
}
