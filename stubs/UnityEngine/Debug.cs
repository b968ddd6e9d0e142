// Stand-in for UnityEngine (outside code, not available here): Debug prints one line per message and feeds the log callback.
using System;
using System.Linq;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Write("[LOG] ", message, LogType.Log, ""); }
        public static void LogWarning(object message) { Write("[WARN] ", message, LogType.Warning, ""); }
        public static void LogError(object message) { Write("[ERROR] ", message, LogType.Error, ""); }
        public static void LogException(Exception e)
        {
            var frames = (e.StackTrace ?? "").Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0 && !l.Contains("System.Reflection") && !l.Contains("InvokeStub_"));
            Write("[ERROR] ", e.GetType().Name + ": " + e.Message, LogType.Exception, string.Join("\n", frames));
        }

        static void Write(string prefix, object message, LogType type, string stack)
        {
            string text = message == null ? "Null" : message.ToString();
            // Unity writes to its console and log file; this stub prints one prefixed line to
            // standard output, with newlines escaped.
            Console.Out.WriteLine(prefix + text.Replace("\r", "").Replace("\n", "\\n") + (type == LogType.Exception ? " | " + stack.Replace("\r", "").Replace("\n", " | ") : ""));
            Console.Out.Flush();
            Application.Emit(text, stack, type);
        }
    }
}
