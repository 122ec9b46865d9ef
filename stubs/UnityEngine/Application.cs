// Plain stand-in of the engine's Application and SceneManager: level loads are recorded and carried
// out at the end of the frame (see Engine), the device platform is Android unless the host sets another.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public static class Application
    {
        static readonly List<string> levels = new List<string>();
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static string loadedLevelName { get; private set; } = "";
        public static int loadedLevel { get; private set; }
        public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "game-standin");
        public static string lastOpenedURL;
        public static bool isQuitting { get; internal set; }

        static int IndexOf(string name)
        {
            int i = levels.IndexOf(name);
            if (i < 0) { levels.Add(name); i = levels.Count - 1; }
            return i;
        }
        static string NameOf(int index) { return index < levels.Count ? levels[index] : "Level" + index; }

        public static void LoadLevel(string name) { Request(name, false); }
        public static void LoadLevel(int index) { Request(NameOf(index), false); }
        public static void LoadLevelAdditive(string name) { Request(name, true); }
        public static AsyncOperation LoadLevelAsync(string name) { Request(name, false); var op = new AsyncOperation(); Engine.pendingOps.Add(op); return op; }
        public static AsyncOperation LoadLevelAsync(int index) { return LoadLevelAsync(NameOf(index)); }
        internal static void Request(string name, bool additive) { Engine.pendingScene = name; Engine.pendingAdditive = additive; }
        /// <summary>
        /// loadedLevel counts scenes in the order their names are first seen here, not by the
        /// build-settings index Unity reports.
        /// </summary>
        internal static void SetLoaded(string name) { loadedLevelName = name; loadedLevel = IndexOf(name); }

        public static void Quit() { isQuitting = true; Engine.Broadcast("OnApplicationQuit", null); PlayerPrefs.Save(); }
        /// <summary>
        /// Nothing opens: the address is only kept and logged, where Unity hands it to the system
        /// to open.
        /// </summary>
        public static void OpenURL(string url) { lastOpenedURL = url; Debug.Log("OpenURL " + url); }
        public static void CaptureScreenshot(string filename)
        {
            // nothing is drawn: the capture is an empty file at the asked place
            string path = Path.IsPathRooted(filename) ? filename : Path.Combine(persistentDataPath, filename);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, new byte[0]);
        }
        internal static void Reset() { loadedLevelName = ""; loadedLevel = 0; isQuitting = false; lastOpenedURL = null; platform = RuntimePlatform.Android; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Application.LoadLevel(sceneName); }
    }
}
