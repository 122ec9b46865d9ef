using UnityEngine;

/// <summary>
/// Tells whether this enemy stands inside its dodge area, that is within attack range of its
/// target (AIController keeps it up to date).
/// </summary>
public class EnemyController : MonoBehaviour
{
	public bool isInsideDodgeArea = false;
}
