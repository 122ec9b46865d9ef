using UnityEngine;
using System;

/// <summary>
/// The shooter's player: enemy fire takes its health, and at zero it is dead and OnGameOver is
/// raised once. It also starts the level clock, hides its guns and turns toward enemies.
/// </summary>
public class PlayerScript : MonoBehaviour
{
	public static event Action OnGameOver;

	public float health = 100f;
	public MouseLook controlScript;
	public Timer timer;
	public GameObject[] guns;

	/// <summary>
	/// Side of the last enemy that hit the player, one of Constants.DIRECTION_FRONT, _BACK,
	/// _LEFT or _RIGHT.
	/// </summary>
	public int enemyDirection = Constants.DIRECTION_FRONT;

	private bool isDead = false;

	public bool isPlayerDead()
	{
		return isDead;
	}

	public void setDamage(float damage)
	{
		if (isDead)
			return;

		health -= damage;
		if (health <= 0)
		{
			health = 0;
			isDead = true;
			if (OnGameOver != null)
				OnGameOver();
		}
	}

	public void CalculateEnemyDirection(Transform enemy)
	{
		Vector3 local = transform.InverseTransformPoint(enemy.position);
		if (Mathf.Abs(local.x) > Mathf.Abs(local.z))
			enemyDirection = (local.x < 0) ? Constants.DIRECTION_LEFT : Constants.DIRECTION_RIGHT;
		else
			enemyDirection = (local.z < 0) ? Constants.DIRECTION_BACK : Constants.DIRECTION_FRONT;
	}

	/// <summary>
	/// Puts the player at the start point and starts the level clock that the result screen stops.
	/// </summary>
	public void directStart(Vector3 position)
	{
		transform.position = position;
		timer.startTime();
	}

	public void hideGuns()
	{
		foreach (GameObject gun in guns)
			gun.SetActive(false);
	}

	/// <summary>
	/// Turns the player, level, toward the nearest enemy. With no enemy tagged it stays as it is.
	/// </summary>
	public void seeAtEnemy()
	{
		GameObject nearest = null;
		foreach (GameObject enemy in GameObject.FindGameObjectsWithTag(Constants.T_ENEMY))
		{
			if (nearest == null || Vector3.Distance(transform.position, enemy.transform.position) < Vector3.Distance(transform.position, nearest.transform.position))
				nearest = enemy;
		}

		if (nearest != null)
		{
			Vector3 lookAt = nearest.transform.position;
			lookAt.y = transform.position.y;
			transform.LookAt(lookAt);
		}
	}
}
