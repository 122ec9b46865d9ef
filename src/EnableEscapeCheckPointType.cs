/// <summary>
/// CheckPointType picks which entry of Rewards to switch on, two seconds after each enable.
/// </summary>
public class EnableEscapeCheckPointType : UnityEngine.MonoBehaviour {
    public int CheckPointType;
    public UnityEngine.GameObject[] Rewards;
    public EnableEscapeCheckPointType() {
    }
    private void OnEnable() {
        // OnEnable runs on every re-enable, so each enable schedules another activation.
        base.Invoke("SetRewardType", 2f);
    }
    private void Update() {
    }
    private void SetRewardType() {
        // CheckPointType must lie from 0 to Rewards.Length - 1. Rewards shown earlier are not
        // switched off.
        Rewards[CheckPointType].SetActive(true);
    }
}
