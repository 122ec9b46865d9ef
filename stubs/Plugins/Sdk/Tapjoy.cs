// Stand-in for the old Tapjoy plug-in (TapjoyPlugin, TapjoyEvent, TapjoyEventRequest): a connect
// request is answered connected on a later frame; completed actions are recorded. No network.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class TapjoyPlugin
{
    public static event Action connectCallSucceeded;
    public static event Action connectCallFailed;

    public static bool connected { get; private set; }
    public static readonly List<string> completedActions = new List<string>();
    static TapjoyPlugin() { StandIn.ResetHooks += () => { connected = false; completedActions.Clear(); }; }

    /// <summary>
    /// Only an empty app ID or secret key makes the connect fail here. The flags argument is
    /// ignored.
    /// </summary>
    public static void RequestTapjoyConnect(string appId, string secretKey, Dictionary<string, object> flags)
    {
        SdkHost.Later(() =>
        {
            if (string.IsNullOrEmpty(appId) || string.IsNullOrEmpty(secretKey))
            {
                connected = false;
                connectCallFailed?.Invoke();
                return;
            }
            connected = true;
            connectCallSucceeded?.Invoke();
        });
    }

    public static void ActionComplete(string actionId)
    {
        if (!connected) { Debug.Log("Tapjoy: not connected, action " + actionId + " not sent"); return; }
        completedActions.Add(actionId);
        Debug.Log("Tapjoy: action complete " + actionId);
    }
}

public class TapjoyEvent { }

public class TapjoyEventRequest { }
