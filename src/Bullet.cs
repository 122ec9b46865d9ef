using UnityEngine;

/// <summary>
/// A pooled shot: flies forward at speed and after lifeTime seconds leaves an explosion where it is
/// and goes back to the pool.
/// </summary>
public class Bullet : MonoBehaviour
{
	public float speed = 20f;
	public float lifeTime = 2f;
	public Transform explosionPrefab;

	private float timer;

	void OnEnable()
	{
		timer = 0f;
	}

	void Update()
	{
		transform.position += transform.forward * speed * Time.deltaTime;
		timer += Time.deltaTime;
		if (timer >= lifeTime)
		{
			explosionPrefab.Spawn(transform.position, transform.rotation);
			this.Recycle();
		}
	}
}
