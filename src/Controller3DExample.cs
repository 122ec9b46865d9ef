using UnityEngine;

/// <summary>
/// The player controller: the on-screen joystick (the input axes when the scene has none) moves the
/// player's CharacterController, relative to the main camera's heading, and turn the player the way
/// it walks; the Animator's "Translate" gets the
/// walking speed. The dead player does not move.
/// </summary>
public class Controller3DExample : MonoBehaviour
{
	public float movementSpeed = 3f;
	public bool isDead = false;

	/// <summary>
	/// The locked door the player stands at with a key, or null.
	/// </summary>
	public GameObject DoorToUnlock;

	/// <summary>
	/// The HUD's stick; the tutorials disable it to hold the player still.
	/// </summary>
	public CNJoystick joystick;

	private CharacterController controller;
	private Animator anim;

	void Start()
	{
		controller = GetComponent<CharacterController>();
		anim = GetComponentInChildren<Animator>();
		if (joystick == null)
			joystick = FindObjectOfType<CNJoystick>();
	}

	void Update()
	{
		if (isDead)
			return;

		Vector3 move = (joystick != null)
			? new Vector3(joystick.GetAxis("Horizontal"), 0f, joystick.GetAxis("Vertical"))
			: new Vector3(Input.GetAxis("Horizontal"), 0f, Input.GetAxis("Vertical"));
		if (move.sqrMagnitude > 1f)
			move = move.normalized;
		if (Camera.main != null)
			move = Quaternion.Euler(0f, Camera.main.transform.eulerAngles.y, 0f) * move;
		if (move != Vector3.zero)
			transform.rotation = Quaternion.LookRotation(move);

		controller.Move(move * movementSpeed * Time.deltaTime);
		anim.SetFloat("Translate", move.magnitude * movementSpeed);
	}

	/// <summary>
	/// The HUD's attack, punch and kick buttons send these on press and release. The swing's hits
	/// come through the weapon's collider (weaponColliderHandler).
	/// </summary>
	public void OnAttackStart()
	{
		Constants.is_attacking = Constants.isAttackStart = true;
		UpdateAttackStateMachine();
	}

	public void OnAttackEnd()
	{
		Constants.is_attacking = Constants.isAttackStart = false;
		UpdateAttackStateMachine();
	}

	void UpdateAttackStateMachine()
	{
		anim.SetBool("Attacking", Constants.is_attacking);
	}

	/// <summary>
	/// Undoes what death left on the Animator: root motion goes off again and the player stands.
	/// </summary>
	public void ReLivePlayerAnim()
	{
		anim.applyRootMotion = false;
		anim.SetFloat("Translate", 0f);
	}
}
