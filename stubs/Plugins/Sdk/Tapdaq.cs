// Stand-in for the Tapdaq ads plug-in: TapdaqManager holds the default cross-promotion settings a
// scene gives it; TDVideoReward is the reward type of its rewarded videos. Nothing is shown.
using UnityEngine;

public class TapdaqManager : MonoBehaviour
{
    public string DefaultCPURL = "";
    public Sprite DefaultCPImageLarge;
}

namespace Tapdaq
{
    public class TDVideoReward { }
}
