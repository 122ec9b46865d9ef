/*
 * Keeps level assets in a singleton that persists across scene loads. getLevelData indexes ep1 by
 * level, and any episode number returns the same ep1 entry.
 */
using UnityEngine;

public class LevelDataLoader : MonoBehaviour
{
    public static LevelDataLoader Instance { get; private set; }
    public LevelData[] ep1;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(this);
    }

    public LevelData getLevelData(int ep, int lvl)
    {
        switch (ep)
        {
        case 1: return ep1[lvl];
        default : return ep1[lvl];
        }
    }
}
