// Plain stand-in of the engine's ScriptableObject (a data asset base class), and the reset of the
// components' shared state that the stand-in driver calls between runs.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }

    internal static class ComponentsStandIn
    {
        // Forget what the services recorded and restore the default screen and platform.
        internal static void Reset()
        {
            Screen.s_width = 1280; Screen.s_height = 720;
            Social.Reset();
            GUI.Clear();
            Gizmos.Clear();
            AndroidJavaObject.Reset();
        }
    }
}
