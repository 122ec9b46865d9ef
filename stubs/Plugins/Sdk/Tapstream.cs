// Stand-in for the Tapstream install-tracking plug-in: Create starts the one tracker for the
// account; nothing is sent.
using UnityEngine;

public class Tapstream
{
    public class Config { }

    public static Tapstream instance { get; private set; }
    static Tapstream() { StandIn.ResetHooks += () => instance = null; }
    public readonly string accountName;
    public readonly Config config;

    Tapstream(string accountName, Config config)
    {
        this.accountName = accountName;
        this.config = config;
    }

    public static void Create(string accountName, string developerSecret, Config config)
    {
        if (instance != null) { Debug.LogWarning("Tapstream: already created for " + instance.accountName); return; }
        instance = new Tapstream(accountName, config ?? new Config());
        Debug.Log("Tapstream: tracker created for " + accountName);
    }
}
