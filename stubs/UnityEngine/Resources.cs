// Plain stand-in of the engine's Resources: the art is not here, so Load gives a blank placeholder of
// the asked type for any path (a GameObject, a component on a new GameObject, a clip, a texture ...),
// unless the host or a test registered an object for that path (StandIn.RegisterResource).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
        static readonly Dictionary<(string, Type), Object> placeholders = new Dictionary<(string, Type), Object>();

        public static Object Load(string path) { return Load(path, typeof(GameObject)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (registered.TryGetValue(path, out var obj) && obj) return systemTypeInstance.IsInstanceOfType(obj) ? obj : (obj as GameObject)?.GetComponent(systemTypeInstance);
            if (placeholders.TryGetValue((path, systemTypeInstance), out var made) && made) return made;
            string name = path.Substring(path.LastIndexOf('/') + 1);
            Object result;
            if (systemTypeInstance == typeof(GameObject) || typeof(Component).IsAssignableFrom(systemTypeInstance))
            {
                var go = new GameObject(name);
                StandIn.MakeAsset(go);
                result = systemTypeInstance == typeof(GameObject) ? go : (Object)go.AddComponent(systemTypeInstance);
            }
            else
            {
                result = (Object)Activator.CreateInstance(systemTypeInstance, true);
                result.name = name;
            }
            return placeholders[(path, systemTypeInstance)] = result;
        }
        internal static void Reset() { registered.Clear(); placeholders.Clear(); }
    }
}
