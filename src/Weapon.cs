using UnityEngine;

/// <summary>
/// A fighter's melee weapon. Each time it touches a HealthController of the other side (a tag other
/// than its owner's) it deals hitDamage. Its collider is on only while an attack swings
/// (weaponColliderHandler).
/// </summary>
public class Weapon : MonoBehaviour
{
	public float hitDamage = Constants.WeaponDamage.DEFAULT;

	void OnTriggerEnter(Collider other)
	{
		HealthController owner = GetComponentInParent<HealthController>();
		HealthController target = other.GetComponent<HealthController>();
		if (target != null && target != owner && (owner == null || !target.CompareTag(owner.tag)))
		{
			target.getHitWithDamage(hitDamage, 0, true);
		}
	}
}
