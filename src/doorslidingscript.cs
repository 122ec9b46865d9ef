/*
 * Finds the player by tag on Start, then each frame measures its distance to the player and,
 * beyond 5 units, tweens this object's local Y toward 1 over one second.
 */
using UnityEngine;

public class doorslidingscript : MonoBehaviour {
    public GameObject target;
    float DistanceFromPlayer;
	// Use this for initialization
	void Start () {
        target = GameObject.FindGameObjectWithTag(Constants.TANK3D_TAG_PLAYER);
        DistanceFromPlayer = Vector3.Distance(this.gameObject.transform.position, target.transform.position);
	}
	
	// Update is called once per frame
    void Update()
    {
        DistanceFromPlayer = Vector3.Distance(this.gameObject.transform.position, target.transform.position);
        if (DistanceFromPlayer > 5f)
        {
            // A fresh tween is started on every frame the player stays beyond 5 units, each aiming
            // at the same local height.
            LeanTween.moveLocalY(this.gameObject, 1f, 1f);
        }
    }
}
