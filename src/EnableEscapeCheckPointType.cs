/*
 * Two seconds after each enable, activates the Rewards entry at index CheckPointType, which must
 * lie within the array.
 */
using UnityEngine;

public class EnableEscapeCheckPointType : MonoBehaviour {
    public int CheckPointType;
    public GameObject[] Rewards;
    private void OnEnable() {
        Invoke("SetRewardType", 2f);
    }
    private void Update() {
    }
    private void SetRewardType() {
        Rewards[CheckPointType].SetActive(true);
    }
}
