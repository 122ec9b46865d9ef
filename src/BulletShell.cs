using UnityEngine;

public class BulletShell : MonoBehaviour {
	public float speed;
	public GameObject bulletShell;
	// Use this for initialization
	void Start () {
		speed = 130;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Bullet()
	{
		Transform instantiatedBullet = Instantiate(bulletShell.transform, transform.position, Quaternion.Euler( 0, 90, 0)) as Transform;
		instantiatedBullet.gameObject.rigidbody.AddForce(transform.forward * speed);

	}
}
