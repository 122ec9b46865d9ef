using UnityEngine;

/// <summary>
/// The escape player's HUD links: the text naming the equipped tool, the attack button and the
/// knife model.
/// </summary>
public class StickManEscape : MonoBehaviour
{
	public TextMesh EquipedText;
	public GameObject AttackButton;
	public GameObject knife;
}
