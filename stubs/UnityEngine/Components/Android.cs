// Plain stand-in of the engine's Android bridge. There is no Java here: every call is recorded (a
// host or a test can read them) and answers the default of its return type.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class AndroidJNI
    {
        public static int AttachCurrentThread()
        {
            AndroidJavaObject.Record("AndroidJNI.AttachCurrentThread()");
            return 0;
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        static readonly List<string> s_calls = new List<string>();
        public static IReadOnlyList<string> recordedCalls { get { return s_calls; } }
        internal static void Record(string call) { s_calls.Add(call); }
        internal static void Reset() { s_calls.Clear(); }

        protected readonly string m_className;
        bool m_disposed;

        /// <summary>
        /// Unity's constructor is public and takes constructor arguments to create a Java object;
        /// here only AndroidJavaClass builds one, and no Java object exists.
        /// </summary>
        protected AndroidJavaObject(string className) { m_className = className; }

        void Use() { if (m_disposed) throw new ObjectDisposedException(m_className); }

        static string Args(object[] args)
        {
            return "(" + string.Join(", ", (args ?? new object[0]).Select(a => a == null ? "null" : a is string s ? "\"" + s + "\"" : Convert.ToString(a, System.Globalization.CultureInfo.InvariantCulture))) + ")";
        }

        public void CallStatic(string methodName, params object[] args) { Use(); Record(m_className + "." + methodName + Args(args)); }

        public T GetStatic<T>(string fieldName)
        {
            Use();
            Record(m_className + "." + fieldName);
            return default(T);
        }

        public void Dispose() { m_disposed = true; }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { Record("class " + className); }
    }
}
