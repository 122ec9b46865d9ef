// Base of the tests: each test starts from a fresh stand-in and fresh static state of the game.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;

public abstract class GameTest : IDisposable
{
    /// <summary>
    /// Each test instance gets its own temporary folder, so files written under persistentDataPath
    /// never meet another test's; Dispose deletes it.
    /// </summary>
    readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    /// <summary>
    /// xUnit builds a new instance for each test, so this runs before every test and Dispose runs
    /// after it.
    /// </summary>
    protected GameTest()
    {
        StandIn.Reset();
        Application.persistentDataPath = dataPath;
        Debug.Echo = false;
        // Every type in the assembly that holds GameState is reset, so no static set by one test
        // leaks into the next.
        ResetStatics(typeof(GameState).Assembly);
    }

    public void Dispose()
    {
        StandIn.Reset();
        if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
    }

    // Static fields go back to their defaults, then each class's static initialiser runs again
    // (called through its code pointer: the runtime runs a type initialiser only once by itself).
    static void ResetStatics(Assembly assembly)
    {
        // Open generic types are skipped, because their statics and initialisers need type
        // arguments before they can be touched.
        foreach (var type in assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
        {
            foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            // Types without a static initialiser need only the cleared fields.
            if (type.TypeInitializer == null) continue;
            // The dynamic method is owned by the test module, and its last argument skips
            // visibility checks so it can call the private initialiser.
            var method = new DynamicMethod("cctor", typeof(void), Type.EmptyTypes, typeof(GameTest).Module, true);
            var il = method.GetILGenerator();
            // The initialiser's code address is pushed as a 64-bit constant, narrowed to a native
            // int, and then called indirectly with a void(), no-argument signature.
            il.Emit(OpCodes.Ldc_I8, (long)type.TypeInitializer.MethodHandle.GetFunctionPointer());
            il.Emit(OpCodes.Conv_I);
            il.EmitCalli(OpCodes.Calli, CallingConventions.Standard, typeof(void), Type.EmptyTypes, null);
            il.Emit(OpCodes.Ret);
            ((Action)method.CreateDelegate(typeof(Action)))();
        }
    }

    protected static T Make<T>(string name = null, string tag = null) where T : Component
    {
        // The name defaults to the component's type name; the tag is set only when one is given.
        var go = new GameObject(name ?? typeof(T).Name);
        if (tag != null) go.tag = tag;
        return go.AddComponent<T>();
    }

    protected static void Key(KeyCode key)
    {
        // Press and release each get their own frame, so code that polls keys sees a down frame
        // followed by an up frame.
        StandIn.Key(key, true); StandIn.Frame();
        StandIn.Key(key, false); StandIn.Frame();
    }

    protected static T Field<T>(object target, string name)
    {
        // Reaches instance fields by name whatever their access; GetField returns null for a wrong
        // name, so a typo fails with a NullReferenceException.
        return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
    }

    protected static void SetField(object target, string name, object value)
    {
        target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }
}
