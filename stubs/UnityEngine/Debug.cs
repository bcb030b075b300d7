// Stand-in for the Unity engine: Debug logging. Every message goes to standard error and to
// Application.logMessageReceived (where tests read it).
using System;
using System.Globalization;

namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        public static void Log(object message) => Write(LogType.Log, Text(message), "");
        public static void LogWarning(object message) => Write(LogType.Warning, Text(message), "");
        public static void LogError(object message) => Write(LogType.Error, Text(message), "");

        public static void LogFormat(string format, params object[] args) => Write(LogType.Log, Format(format, args), "");
        public static void LogWarningFormat(string format, params object[] args) => Write(LogType.Warning, Format(format, args), "");
        public static void LogErrorFormat(string format, params object[] args) => Write(LogType.Error, Format(format, args), "");

        public static void LogException(Exception exception) =>
            Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "");

        private static string Text(object message) => message == null ? "Null" : message.ToString();

        // Invariant culture so logged numbers read the same on every machine.
        private static string Format(string format, object[] args) =>
            string.Format(CultureInfo.InvariantCulture, format, args);

        /// <summary>
        /// Only LogException passes a stack trace here, and every other call gives an empty one,
        /// whereas Unity also supplies stack traces for ordinary logs as far as its stack-trace log
        /// settings allow.
        /// </summary>
        private static void Write(LogType type, string condition, string stackTrace)
        {
            string prefix = type == LogType.Log ? "" : type + ": ";
            Console.Error.WriteLine(stackTrace.Length == 0 ? prefix + condition : prefix + condition + "\n" + stackTrace);
            Application.RaiseLog(condition, stackTrace, type);
        }
    }
}
