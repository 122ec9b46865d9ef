/*
 * follow_player shows the Follow target, tweens that target's parent to position index 0, and
 * after the tween's time calls Moveplayer. Moveplayer hides player_parachute, enables the Follow
 * component and starts the parent's MockupMovePlayer movement.
 */
using UnityEngine;

public class FollowThePlayer : MonoBehaviour {
    public GameObject player_parachute;
    private void Start() {
    }
    private void Update() {
    }
    public void follow_player() {
        // Every step looks up the first Follow found on this object or its children.
        gameObject.GetComponentInChildren<Follow>().target.gameObject.SetActive(true);
        gameObject.GetComponentInChildren<Follow>().target.parent.gameObject.GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(0);
        // The delay reuses the tween component's time field, so Moveplayer waits that many
        // seconds.
        Invoke("Moveplayer", gameObject.GetComponentInChildren<Follow>().target.parent.gameObject.GetComponent<AnimateTweenUsingPositionArray>().time);
    }
    private void Moveplayer() {
        player_parachute.SetActive(false);
        gameObject.GetComponentInChildren<Follow>().enabled = true;
        gameObject.GetComponentInChildren<Follow>().target.parent.gameObject.GetComponent<MockupMovePlayer>().mock_move();
    }
}
