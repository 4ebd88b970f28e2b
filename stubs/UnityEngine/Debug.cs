// Stand-in for the Unity engine: Debug logging (printed through Engine.Print) and Application.
using System;
using System.Diagnostics;
using System.Linq;

namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Debug
    {
        public static void Log(object message) => Write(LogType.Log, "log", Text(message), null);
        public static void LogWarning(object message) => Write(LogType.Warning, "warning", Text(message), null);
        public static void LogError(object message) => Write(LogType.Error, "error", Text(message), null);

        public static void LogException(Exception exception)
        {
            Write(LogType.Exception, "exception", exception.GetType().Name + ": " + exception.Message,
                string.Join("\n", (exception.StackTrace ?? "").Split('\n').Where(l => !l.Contains(" System.Reflection.") && !l.Contains(" System.RuntimeMethodHandle.") && !l.Contains(" InvokeStub_"))));
        }

        private static string Text(object message) => message == null ? "Null" : message.ToString();

        private static void Write(LogType type, string tag, string condition, string stackTrace)
        {
            Engine.Print("[" + tag + "] " + condition);
            if (Application.Listened)
                Application.Raise(condition, stackTrace ?? new StackTrace(2, true).ToString(), type);
        }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        public static NetworkReachability internetReachability { get; private set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string identifier => "com.games.host";

        static Application()
        {
            Engine.Resetting += () =>
            {
                internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
                logMessageReceived = null;
            };
        }

        public static void SetReachability(NetworkReachability reachability) => internetReachability = reachability;

        public static void OpenURL(string url) => Engine.Print("[url] " + url);

        internal static bool Listened => logMessageReceived != null;

        internal static void Raise(string condition, string stackTrace, LogType type) => logMessageReceived?.Invoke(condition, stackTrace, type);
    }
}
