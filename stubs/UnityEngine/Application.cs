// Stand-in for the Unity engine: Application (data folder, quit request, URL opening, log event).
namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        /// <summary>Raised by every Debug.Log*.</summary>
        public static event LogCallback logMessageReceived;

        /// <summary>The host's data folder (Engine.Reset sets it); PlayerPrefs and the game's files live here.</summary>
        public static string dataPath { get; set; }

        /// <summary>Set by Quit(); the host stops when it sees it.</summary>
        public static bool quitRequested;

        public static bool isPlaying => true;

        public static void Quit()
        {
            quitRequested = true;
            Debug.Log("Quit");
        }

        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);

        internal static void RaiseLog(string condition, string stackTrace, LogType type) =>
            logMessageReceived?.Invoke(condition, stackTrace, type);
    }
}
