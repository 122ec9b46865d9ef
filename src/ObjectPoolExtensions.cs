/*
 * Extension wrappers let a component prefab call ObjectPool's create, spawn and recycle methods
 * directly. The shorter Spawn overloads fill in Quaternion.identity and Vector3.zero. Count is not
 * an extension method, so it is called as ObjectPoolExtensions.Count(prefab).
 */
using UnityEngine;

public static class ObjectPoolExtensions {

    public static void CreatePool<T>(this T prefab) where T : Component { ObjectPool.CreatePool<T>(prefab); }

    public static T Spawn<T>(this T prefab, Vector3 position, Quaternion rotation) where T : Component { return ObjectPool.Spawn<T>(prefab, position, rotation); }

    public static T Spawn<T>(this T prefab, Vector3 position) where T : Component { return ObjectPool.Spawn<T>(prefab, position, Quaternion.identity); }

    public static T Spawn<T>(this T prefab) where T : Component { return ObjectPool.Spawn<T>(prefab, Vector3.zero, Quaternion.identity); }

    public static void Recycle<T>(this T obj) where T : Component { ObjectPool.Recycle<T>(obj); }

    public static int Count<T>(T prefab) where T : Component { return ObjectPool.Count<T>(prefab); }
}
