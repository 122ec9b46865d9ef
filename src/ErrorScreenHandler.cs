using UnityEngine;

/// <summary>
/// The error screen of the result view.
/// </summary>
public class ErrorScreenHandler : MonoBehaviour
{
}
