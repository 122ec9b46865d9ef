using UnityEngine;

/// <summary>
/// Marks the bone on the player's chest where a carried person is attached.
/// </summary>
public class Chest : MonoBehaviour
{
}
