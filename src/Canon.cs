using UnityEngine;

/// <summary>
/// An enemy's cannon (the gun an enemy carries).
/// </summary>
public class Canon : MonoBehaviour
{
}
