// Stand-in for the OBDEZA toolkit's debug helper (Dbg, global as ExtMethods calls it) and its
// LookAtMtd enum (the axis pair QUtil.LookAt builds a rotation from).
using UnityEngine;

public static class Dbg
{
    // Logs an error with the formatted message when the condition does not hold.
    public static void Assert(bool condition, string format, params object[] args)
    {
        if (!condition) Debug.LogError("Assert failed: " + Format(format, args));
    }

    public static void LogErr(string format, params object[] args)
    {
        Debug.LogError(Format(format, args));
    }

    static string Format(string format, object[] args)
    {
        return args == null || args.Length == 0 ? format : string.Format(format, args);
    }
}

namespace OBDEZA
{
    public enum LookAtMtd { XY, XZ, YX, YZ, ZX, ZY }
}
