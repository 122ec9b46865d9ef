using UnityEngine;
using Tapdaq;

public delegate void AdAvailableDelegate(AdTypes ad, AdSizes size);
public delegate void RewardUserDelegate(TDVideoReward ad);
public delegate void TapdaqReadyDelegate();

public enum AdSizes {
    Small,
    Medium,
    Large,
}

public enum AdTypes {
    CPOverAll,
    CPCategory,
    Video,
    Interstitial,
    Rewarded,
    /// <summary>
    /// None is last, so adding a type before it shifts its value.
    /// </summary>
    None,
}
