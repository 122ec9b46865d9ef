// Plain stand-in of the engine's Debug log: writes to the console and keeps the entries for tests.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Debug
    {
        public struct Entry { public LogType type; public string message; public override string ToString() { return type + ": " + message; } }
        public static readonly List<Entry> Entries = new List<Entry>();
        public static bool Echo = true;

        static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            Entries.Add(new Entry { type = type, message = text });
            if (Echo) Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
        }
        public static void Log(object message) { Write(LogType.Log, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception); }
        // nothing is drawn by the stand-in
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }
}

namespace UnityEngine
{
    public class UnityException : System.Exception
    {
        /// <summary>
        /// Only the message constructor is here, while the engine's UnityException also has a
        /// parameterless one and one that takes an inner exception.
        /// </summary>
        public UnityException(string message) : base(message) { }
    }
}
