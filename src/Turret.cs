/*
 * Aims the turret at the point where the mouse ray meets a horizontal plane through it, easing the
 * rotation toward that point, and spawns a bullet at gun on each left click while that ray hits
 * the plane.
 */
using UnityEngine;

public class Turret : MonoBehaviour {

	public Bullet bulletPrefab;
	public Transform gun;

	void Start () {
		bulletPrefab.CreatePool ();
		bulletPrefab.explosionPrefab.CreatePool ();
	}

	void Update () {

		Plane plane = new Plane(Vector3.up, transform.position);
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);

		float hitdist = 0.0f;
		if (plane.Raycast (ray, out hitdist)) {
			Vector3 targetPoint = ray.GetPoint(hitdist);
			Vector3 targetdir = Vector3.Normalize(targetPoint - transform.position);
			Quaternion targetRot = Quaternion.LookRotation(targetdir);

			// A lerp factor of 10*deltaTime at 60 fps closes about a sixth of the remaining angle
			// each frame.
			transform.rotation = Quaternion.Lerp(transform.rotation, targetRot, 10.0f * Time.deltaTime);

			if (Input.GetMouseButtonDown(0)) {
				bulletPrefab.Spawn(gun.position, gun.rotation);
			}
		}
	}
}
