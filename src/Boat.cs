/*
 * Bobs the object up and down by moveDis around its starting height and rolls it about z, both
 * following sine waves of game time.
 */
using UnityEngine;

public class Boat : MonoBehaviour
{
	float orgY;
	float waveSpeed = 1.0f;
	float moveDis = 0.2f;
		
	void Start()
	{
		orgY = transform.position.y;
	}
		
	void Update()
	{
		transform.position = new Vector3( transform.position.x,
		                                 orgY + moveDis * Mathf.Sin( Time.time * waveSpeed ),
		                                 transform.position.z );
		// The roll swings 3 degrees each way, offset 1.5 radians, nearly a quarter cycle ahead of
		// the bob.
		transform.localEulerAngles = new Vector3(transform.localEulerAngles.x,transform.localEulerAngles.y , 3*Mathf.Sin (Time.time* waveSpeed +1.5f));
	}
}
