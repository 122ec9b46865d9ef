using UnityEngine;
using System.Collections;

/// <summary>
/// A scripted walk for the player after the parachute landing: mock_move turns it toward
/// destination and walks it there at speed with the walk animation, then it stands.
/// </summary>
public class MockupMovePlayer : MonoBehaviour
{
	public Transform destination;
	public float speed = 2f;

	public void mock_move()
	{
		StartCoroutine(walkToDestination());
	}

	IEnumerator walkToDestination()
	{
		Animator anim = GetComponentInChildren<Animator>();
		Vector3 lookAt = destination.position;
		lookAt.y = transform.position.y;
		transform.LookAt(lookAt);
		anim.SetFloat("Translate", speed);
		while (Vector3.Distance(transform.position, destination.position) > 0.01f)
		{
			transform.position = Vector3.MoveTowards(transform.position, destination.position, speed * Time.deltaTime);
			yield return null;
		}
		anim.SetFloat("Translate", 0f);
	}
}
