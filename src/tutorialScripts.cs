/*
 * Runs the tutorials for levels 1 to 4, chosen in OnEnable from the selected level and the stored
 * completion flag. Each step is a coroutine that shows hints and a message, then polls shared
 * state that other scripts advance. That state is Constants.tutorialIncremental,
 * fireExtinguisherTutorial, gotGift, isFire or is_inCart. Once a threshold is met, the step starts
 * the next coroutine, and the last step of each chain stores completion through PreferenceManager.
 * Hint motion uses clamp-looped LeanTween tweens on estimated time.
 */
using UnityEngine;
using System.Collections;

public class tutorialScripts : MonoBehaviour
{
	public GameObject KeyArrows;
	public GameObject DoorArrows;
	public Camera cam;
	public GameObject SuperMoveButton,SuperMoveHand,HandFightButton,HandFightHand;
	public GameObject KickFightButton,KickFightHand;
	public GameObject EnemyPointer;
	public GameObject Player;
	public GameObject PropSciFiGun;
	public GameObject GuiObject;
	public GameObject FireExtinguisherHand;
	public GameObject AttackButton;
	public GameObject GolfCartHand;
	public GameObject GolfCartbtn;
	public GameObject JoystickTutorial, JoystickTutorial_right, JoystickTutorial_left, CameraMovementTutorial, AttackTutorial, TutorialMsg, Joystick;
	public GameObject Camera;
	public bool tutorialCompleted;
	public CameraFollowExample CameraMovement;
	bool ispushtutorialCompleted;
	public GameObject playerArrow;
	public GameObject CameraForcedPath;
	public HudScript Hud;
	public GameObject Enemy1;
	public GameObject JumpTut,JumpButton;
	public CameraFollowExample camFollow;
	public GameObject fireTutorialCollider;
	public GameObject useKeyHand;
	public GameObject blackScreen;
	/// <summary>
	/// Set in OnEnable only on the level-1 path; endTutorial calls it, so that chain depends on the
	/// lookup having run.
	/// </summary>
	InteriorOnOff interiorOnOff;
	GameObject LastEnemy;
	float rotationY;

	/// <summary>
	/// Cart variant of the movement intro. It shows the cart hand and waits each frame until
	/// Constants.is_inCart is true, with no timeout. Then it hides the action buttons, disables the
	/// joystick, blinks the head arrow and hands over to joyStickTutorialForCart.
	/// </summary>
	IEnumerator startguideForCart(){
		// If hudItems was active, switching it off and on in one frame fires its components'
		// OnDisable and OnEnable.
		Hud.hudItems.SetActive(false);
		Hud.hudItems.SetActive(true);

		GolfCartHand.SetActive(true);
		
		while(!Constants.is_inCart)
		yield return new WaitForEndOfFrame();
		// Starting the counter at 1 means moveRight_cart waits for only one more increment to
		// reach 2.
		Constants.tutorialIncremental=1;
		GolfCartbtn.SetActive(false);
		GolfCartHand.SetActive(false);
		SuperMoveButton.SetActive(false);
		AttackButton.SetActive(false);
		Joystick.GetComponent<CNJoystick>().Disable();
		yield return new WaitForSeconds(0.1f);
		TutorialMsg.GetComponent<TextMesh>().text="Follow Arrow on your head to move forward.";
		
		// Two cycles of 0.5 s off and 0.5 s on, so the arrow blinks for about 2 seconds.
		int counter = 2;
		while(counter>0)
		{
			playerArrow.SetActive(false);
			yield return new WaitForSeconds(0.5f);
			playerArrow.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			counter--;
		}
		joyStickTutorialForCart();
	}
	/// <summary>
	/// First level-1 step: logs Step1, hides the super move and attack buttons, disables the
	/// joystick, blinks the arrow twice and starts JoyStickTutorial.
	/// </summary>
	IEnumerator Wait_Blinker()
	{
		Hud.hudItems.SetActive(false);
		Hud.hudItems.SetActive(true);
		SingeltonBase<GAManager>.Instance.LogDesignEvent ("Tutorial:Step1");
		SuperMoveButton.SetActive(false);
		AttackButton.SetActive(false);
		Joystick.GetComponent<CNJoystick>().Disable();
		yield return new WaitForSeconds(0.1f);
		int counter = 2;
		while(counter>0)
		{
			playerArrow.SetActive(false);
			yield return new WaitForSeconds(0.5f);
			playerArrow.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			counter--;
		}
		JoyStickTutorial();
	}
	/// <summary>
	/// Camera-swipe step: enables camera follow and the forced path, loops the swipe hint and lets
	/// SecondRotation watch the camera.
	/// </summary>
	void rotationMovement()
	{
		CameraMovementTutorial.SetActive(true);
		camFollow.enabled=true;
		CameraForcedPath.SetActive(true);
		Joystick.GetComponent<CNJoystick>().Disable();
		// Clamp looping slides the hint to local x 164 over 1 s, then jumps back and repeats.
		LeanTween.moveLocalX(CameraMovementTutorial, 164, 1.0f).setLoopClamp().setUseEstimatedTime(true);
		StartCoroutine(SecondRotation());
	}
	/// <summary>
	/// Last level-1 step: hides the swipe hints, re-enables the joystick after 0.5 s, turns
	/// interiors back on and stores completion.
	/// </summary>
	IEnumerator endTutorial()
	{
		blackScreen.SetActive(false);
		CameraMovementTutorial.SetActive(false);
		CameraForcedPath.SetActive(false);
		yield return new WaitForSeconds(0.5f);
		Joystick.SetActive(true);
		Joystick.GetComponent<CNJoystick>().Enable();
		TutorialMsg.GetComponent<TextMesh>().text="Just move towards escape point.";
		interiorOnOff.InteriorOn();
		// Completion is stored before the wait below, so it does not depend on the counter
		// reaching 3.
		PreferenceManager.setMovementtutorial();

		// Nothing in this class raises the counter; other scripts must advance it to 3 before
		// Step4 is logged and the message hidden.
		while(Constants.tutorialIncremental<3){
			yield return new WaitForEndOfFrame();
		}
		SingeltonBase<GAManager>.Instance.LogDesignEvent ("Tutorial:Step4");
		TutorialMsg.SetActive(false);
	}
	/// <summary>
	/// Starts at most one chain per activation, the first branch whose level matches and whose
	/// stored flag is not 1. Since this is OnEnable, reactivating the object starts that chain
	/// again from its first step.
	/// </summary>
	void OnEnable()
	{
		if(Constants.Selected_Level==1 && PreferenceManager.getMovementtutorial()!=1)
		{
			// Camera follow stays off through the joystick steps until rotationMovement enables
			// it.
			camFollow.enabled=false;
			StartCoroutine(Wait_Blinker());
			// Found by name, so level 1 needs a scene object called InteriorOnOff carrying that
			// component.
			interiorOnOff = GameObject.Find ("InteriorOnOff").GetComponent<InteriorOnOff>();
			interiorOnOff.InteriorOff();
		}else if(Constants.Selected_Level==2 && PreferenceManager.getFighttutorial()!=1)
		{
			TutorialMsg.SetActive(false);
			StartCoroutine(waitForEnemy1());
		}else if (Constants.Selected_Level==3 && PreferenceManager.GetFireExtinguisherTutorial()!=1){
			StartCoroutine(FireExtinguisherTutorial());
		}else if(Constants.Selected_Level==4 && PreferenceManager.getcarttutorial() != 1)
		{
			StartCoroutine(wait4door());
		}else if(Constants.Selected_Level==Constants.superMoveTutorial && PreferenceManager.getSuperMovetutorial()!=1)
		{
		}
	}
	void Update()
	{

	}
	/// <summary>
	/// For one second of frame time, keeps the pointer 100 units left of LastEnemy's local x, at
	/// its local y and the pointer's own z.
	/// </summary>
	IEnumerator FirmhandOnEnemy()
	{
		EnemyPointer.SetActive(true);
		float tm =0.0f;
		while(tm < 1.0f ){
			EnemyPointer.transform.localPosition=new Vector3(LastEnemy.transform.localPosition.x-100.0f,LastEnemy.transform.localPosition.y,EnemyPointer.transform.localPosition.z);

			tm+=Time.deltaTime;
			yield return new WaitForEndOfFrame();		
		}
	}
	/// <summary>
	/// Public attack step: logs Step3, tilts the attack hint in a loop, swaps the joystick hint for
	/// the attack button and disables the joystick.
	/// </summary>
	public void EnemyKillTutorial1()
	{
		SingeltonBase<GAManager>.Instance.LogDesignEvent ("Tutorial:Step3");
		AttackTutorial.SetActive(true);
		
		// Clamp looping tilts the hint to 5 degrees over 1 s, then snaps back and repeats.
		LeanTween.rotateZ(AttackTutorial, 5.0f, 1.0f).setLoopClamp().setUseEstimatedTime(true);
		TutorialMsg.GetComponent<TextMesh>().text="Tap on attack button to kill \n the guard.";
		JoystickTutorial.SetActive(false);
		Joystick.GetComponent<CNJoystick>().Disable();
		AttackButton.SetActive(true);
	}
	/// <summary>
	/// Cart version of JoyStickTutorial, without the black screen; it hands over to moveRight_cart.
	/// </summary>
	void joyStickTutorialForCart()
	{
		JoystickTutorial.SetActive(true);
		TutorialMsg.GetComponent<TextMesh>().text="Use JoyStick to move forward.";
		LeanTween.moveLocalY(JoystickTutorial, -100, 1.0f).setLoopClamp().setUseEstimatedTime(true);
		Joystick.GetComponent<CNJoystick>().Enable();
		StartCoroutine(moveRight_cart());
	}

	/// <summary>
	/// Raises isBlackScreenTutorial1 together with the black screen, bobs the hint to local y -100
	/// each second and waits in moveRight for the first move.
	/// </summary>
	void JoyStickTutorial()
	{
		Constants.isBlackScreenTutorial1=true;
		blackScreen.SetActive(true);
		JoystickTutorial.SetActive(true);
		TutorialMsg.GetComponent<TextMesh>().text="Use JoyStick to move forward.";
		LeanTween.moveLocalY(JoystickTutorial, -100, 1.0f).setLoopClamp().setUseEstimatedTime(true);
		Joystick.GetComponent<CNJoystick>().Enable();
		StartCoroutine(moveRight());
	}
	/// <summary>
	/// Polls each frame until the quaternion y component of the camera's local rotation exceeds
	/// 0.45. For a pure yaw, y = sin(angle/2), so this is about 53.5 degrees, and only in the
	/// positive direction. It then hides the hint, disables follow and starts endTutorial.
	/// </summary>
	public IEnumerator SecondRotation()
	{
		while (true)
		{
			if(Camera.transform.localRotation.y >0.45f)
			{
				CameraMovementTutorial.SetActive(false);
				camFollow.enabled=false;
				StartCoroutine(endTutorial());
				break;
			}
			yield return new WaitForEndOfFrame();
		}
	}
	/// <summary>
	/// Like SecondRotation but accepts either direction through Mathf.Abs, with a 0.5 threshold (60
	/// degrees of yaw). It re-enables the joystick and hides the message instead of chaining.
	/// </summary>
	public IEnumerator RotationTut()
	{
		
		while (true)
		{
			if (Mathf.Abs(Camera.transform.localRotation.y) >0.5f)
			{
				CameraMovementTutorial.SetActive(false);
				Joystick.GetComponent<CNJoystick>().Enable();
				TutorialMsg.gameObject.SetActive(false);
				break;
			}
			yield return new WaitForEndOfFrame();
		}
	}
	/// <summary>
	/// Waits for the counter to reach 2, then freezes every position and rotation axis of the cart
	/// body. This needs an object tagged PlayerGolfCart with a Rigidbody.
	/// </summary>
	IEnumerator moveRight_cart(){
		while (Constants.tutorialIncremental<2){
			yield return new WaitForEndOfFrame();
		}
		GameObject.FindGameObjectWithTag("PlayerGolfCart").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
		JoystickTutorial.SetActive(false);
		TutorialMsg.SetActive(false);
	}
	/// <summary>
	/// Waits for the counter to reach 1, logs Step2 and starts moveLeft.
	/// </summary>
	IEnumerator moveRight()
	{
		while (Constants.tutorialIncremental<1){
			yield return new WaitForEndOfFrame();
		}
		SingeltonBase<GAManager>.Instance.LogDesignEvent ("Tutorial:Step2");
		JoystickTutorial.SetActive(false);
		
		StartCoroutine(moveLeft());
	}
	/// <summary>
	/// After 1 s shows the right-move hint with the black screen, waits for the counter to reach 2,
	/// logs Step3 and starts swipe.
	/// </summary>
	IEnumerator moveLeft()
	{	yield return new WaitForSeconds(1.0f);
		JoystickTutorial_right.SetActive(true);
		Constants.isBlackScreenTutorial1=true;
		blackScreen.SetActive(true);
		TutorialMsg.GetComponent<TextMesh>().text="Move JoyStick right to move right side.";
		LeanTween.moveLocalX(JoystickTutorial_right, -270.0f, 1.0f).setLoopClamp().setUseEstimatedTime(true);
		while (Constants.tutorialIncremental<2){
			yield return new WaitForEndOfFrame();
		}
		SingeltonBase<GAManager>.Instance.LogDesignEvent ("Tutorial:Step3");
		JoystickTutorial_right.SetActive(false);
		
		StartCoroutine(swipe());
	}
	/// <summary>
	/// After 1 s shows the left-move hint, waits for the counter to reach 2, logs Step4, hides the
	/// message and starts swipe.
	/// </summary>
	IEnumerator rotation()
	{
		yield return new WaitForSeconds(1.0f);
		JoystickTutorial_left.SetActive(true);
		TutorialMsg.GetComponent<TextMesh>().text="Move JoyStick left to move left side.";
		LeanTween.moveLocalX(JoystickTutorial_left, -300.0f, 1.0f).setLoopClamp().setUseEstimatedTime(true);
		while (Constants.tutorialIncremental<2){
			yield return new WaitForEndOfFrame();
		}
		SingeltonBase<GAManager>.Instance.LogDesignEvent ("Tutorial:Step4");
		JoystickTutorial_left.SetActive(false);
		TutorialMsg.SetActive(false);
		StartCoroutine(swipe());
	}
	IEnumerator swipe()
	{
		// A zero-second wait still yields, so the swipe step begins on a later frame.
		yield return new WaitForSeconds(0f);
		Joystick.SetActive(false);
		Constants.isBlackScreenTutorial1=true;
		blackScreen.SetActive(true);
		TutorialMsg.GetComponent<TextMesh>().text="Swipe your finger to rotate the camera.";
		LeanTween.moveLocalY(JoystickTutorial_left, -100, 1.0f).setLoopClamp().setUseEstimatedTime(true);
		SingeltonBase<GAManager>.Instance.LogDesignEvent ("Tutorial:Step3");
		JoystickTutorial_left.SetActive(false);
		rotationMovement();
	}
	
	/// <summary>
	/// Shows the jump button, the tilting jump hint and its message; JumpTutorialEnd hides the
	/// message and hint but leaves the button.
	/// </summary>
	public void JumpTutorial()
	{
		LeanTween.rotateZ(JumpTut, 5.0f, 1.0f).setLoopClamp().setUseEstimatedTime(true);
		JumpButton.SetActive(true);
		TutorialMsg.gameObject.SetActive(true);
		TutorialMsg.GetComponent<TextMesh>().text="Tap on Jump Button \n to Jump.";
		JumpTut.SetActive(true);
	}
	public void JumpTutorialEnd()
	{
		TutorialMsg.gameObject.SetActive(false);
		JumpTut.SetActive(false);
	}
	/// <summary>
	/// Start of the level-2 chain. It resets the counter to 0, and after 2 s hides both fight
	/// buttons and hands and bobs the joystick hint. Counter thresholds 1 to 5 then gate, in order:
	/// the hand-fight hint, the gift step, the kick hint, the end of kicking and stored completion.
	/// tutorialEnemyCatch raises this counter once per enemy trigger.
	/// </summary>
	IEnumerator waitForEnemy1()
	{
		Constants.tutorialIncremental=0;
		Hud.hudItems.SetActive(false);
		Hud.hudItems.SetActive(true);
		yield return new WaitForSeconds(2.0f);
		KickFightButton.SetActive(false);
		KickFightHand.SetActive(false);
		HandFightButton.SetActive(false);
		HandFightHand.SetActive(false);
		JoystickTutorial.SetActive(true);
		LeanTween.moveLocalY(JoystickTutorial, -100, 1.0f).setLoopClamp().setUseEstimatedTime(true);
		while (Constants.tutorialIncremental<1){
			yield return new WaitForEndOfFrame();
		}
		// Cancelling first means the next moveLocalY on this hint starts a single loop rather than
		// adding a second.
		LeanTween.cancel(JoystickTutorial);
		JoystickTutorial.SetActive(false);
		blackScreen.SetActive(true);
		HandFightButton.SetActive(true);
		HandFightHand.SetActive(true);
		StartCoroutine(p2hitEnemy1());
	
	}
	IEnumerator p2hitEnemy1()
	{
			yield return new WaitForSeconds(0.1f);		
		while (Constants.tutorialIncremental<2){
			yield return new WaitForEndOfFrame();
		}
		// Player control is switched off for 2.5 s before the hand-fight hint is hidden.
		Player.GetComponent<Controller3DExample>().enabled=false;
		yield return new WaitForSeconds(2.5f);
		Player.GetComponent<Controller3DExample>().enabled=true;
		HandFightButton.SetActive(false);
		HandFightHand.SetActive(false);
		StartCoroutine(giftTutorial());
	}
	IEnumerator giftTutorial()
	{
		yield return new WaitForSeconds(1.0f);
		JoystickTutorial.SetActive(true);
		LeanTween.cancel(JoystickTutorial);
		LeanTween.moveLocalY(JoystickTutorial, -100, 1.0f).setLoopClamp().setUseEstimatedTime(true);
		TutorialMsg.SetActive(true);
		TutorialMsg.GetComponent<TextMesh>().text="Get the Christmas gift.";
		// Waits each frame for Constants.gotGift; the counter plays no part in this step.
		while (!Constants.gotGift){
			yield return new WaitForEndOfFrame();
		}
		TutorialMsg.SetActive(false);
		JoystickTutorial.SetActive(false);
		StartCoroutine(waitForEnemy2());
	}
	IEnumerator waitForEnemy2()
	{
		yield return new WaitForSeconds(0.1f);
		LeanTween.cancel(JoystickTutorial);
		JoystickTutorial.SetActive(true);
		LeanTween.moveLocalY(JoystickTutorial, -100, 1.0f).setLoopClamp().setUseEstimatedTime(true);
		while (Constants.tutorialIncremental<3){
			yield return new WaitForEndOfFrame();
		}
		LeanTween.cancel(JoystickTutorial);
		JoystickTutorial.SetActive(false);
		blackScreen.SetActive(true);
		KickFightButton.SetActive(true);
		KickFightHand.SetActive(true);
		StartCoroutine(p2hitEnemy2());
	}
	IEnumerator p2hitEnemy2()
	{
		
		TutorialMsg.SetActive(true);
		TutorialMsg.GetComponent<TextMesh>().text="Tap on kick button to attck.";
		// Threshold 4 ends the kick prompt; move4Checkpoint then waits for 5 before storing
		// completion.
		while (Constants.tutorialIncremental<4){
			yield return new WaitForEndOfFrame();
		}
		KickFightButton.SetActive(false);
		KickFightHand.SetActive(false);
        StartCoroutine(move4Checkpoint());
	}
	IEnumerator move4Checkpoint(){
		yield return new WaitForSeconds(0.1f);
		JoystickTutorial.SetActive(true);
		LeanTween.moveLocalY(JoystickTutorial, -100, 1.0f).setLoopClamp().setUseEstimatedTime(true);
		while (Constants.tutorialIncremental<5){
			yield return new WaitForEndOfFrame();
		}
		PreferenceManager.setfighttutorial();
	}
	/// <summary>
	/// Level-3 chain: enables the fire collider and message, then after one frame FirstFire waits
	/// for fireExtinguisherTutorial to reach 1.
	/// </summary>
	IEnumerator FireExtinguisherTutorial(){
		fireTutorialCollider.SetActive(true);
		TutorialMsg.SetActive(true);
		TutorialMsg.GetComponent<TextMesh>().text="Grinches has set Factory on Fire.\n Get Fire Extinguisher.";
		yield return new WaitForEndOfFrame();
		StartCoroutine(FirstFire());
	}
	IEnumerator FirstFire(){
		while (Constants.fireExtinguisherTutorial<1){
			yield return new WaitForEndOfFrame();
		}
		// Player control and joystick go off and Translate is zeroed, so the player stands still
		// until Constants.isFire is true.
		Player.GetComponent<Controller3DExample>().enabled=false;
		Joystick.SetActive(false);
		Player.GetComponent<Animator>().SetFloat("Translate",0.0f);
		blackScreen.SetActive(true);
		TutorialMsg.GetComponent<TextMesh>().text="Tap Fire Extinguisher Button";
		FireExtinguisherHand.SetActive(true);
		yield return new WaitForEndOfFrame();
		StartCoroutine(FireTutorialEnds());
	}
	IEnumerator FireTutorialEnds(){
		while (!Constants.isFire){
			yield return new WaitForEndOfFrame();
		}
		Player.GetComponent<Controller3DExample>().enabled=true;
		Joystick.SetActive(true);
		blackScreen.SetActive(false);
		TutorialMsg.GetComponent<TextMesh>().text=" ";
		FireExtinguisherHand.SetActive(false);
		StartCoroutine(FireExtinguisherTutorialCheckPoint());
	}
	IEnumerator FireExtinguisherTutorialCheckPoint(){
		// The fire collider stays active until this counter reaches 2, then completion is stored.
		while (Constants.fireExtinguisherTutorial<2){
			yield return new WaitForEndOfFrame();
		}
		fireTutorialCollider.SetActive(false);
		PreferenceManager.SetFireExtinguisherTutorial();
	}
	/// <summary>
	/// Level-4 chain. It resets the counter and hides the message, then works through thresholds 1
	/// to 4 across the following coroutines. They show the locked-door message and key arrows, then
	/// the door arrows, then the use-key hint, and finally restore control and store completion.
	/// </summary>
	IEnumerator wait4door(){
		Constants.tutorialIncremental=0;
		Hud.hudItems.SetActive(false);
		Hud.hudItems.SetActive(true);
		TutorialMsg.SetActive(false);
		yield return new WaitForSeconds(0.1f);
		while (Constants.tutorialIncremental<1){
			yield return new WaitForEndOfFrame();
		}
		TutorialMsg.SetActive(true);
		TutorialMsg.GetComponent<TextMesh>().text="Door is locked. Follow green arrows to key.";
		KeyArrows.SetActive(true);
		StartCoroutine(go2wrdKey());
	}
	IEnumerator go2wrdKey(){
		yield return new WaitForSeconds(0.1f);
		while (Constants.tutorialIncremental<2){
			yield return new WaitForEndOfFrame();
		}
		KeyArrows.SetActive(false);
		TutorialMsg.GetComponent<TextMesh>().text="Now go towards door \nand use the key to open door.";
		DoorArrows.SetActive(true);
		StartCoroutine(openDoor());
	}
	IEnumerator openDoor(){
		yield return new WaitForSeconds(0.1f);
		while (Constants.tutorialIncremental<3){
			yield return new WaitForEndOfFrame();
		}
		// Zeroing Translate stops the walk animation before the use-key prompt appears.
		Player.GetComponent<Animator>().SetFloat("Translate",0.0f);
		StartCoroutine(moveForward());
	}
	IEnumerator moveForward(){
		blackScreen.SetActive(true);
		useKeyHand.SetActive(true);
		TutorialMsg.SetActive(true);
		TutorialMsg.GetComponent<TextMesh>().text="Use Key";
		yield return new WaitForSeconds(0.1f);
		while (Constants.tutorialIncremental<4){
			yield return new WaitForEndOfFrame();
		}
		useKeyHand.SetActive(false);
		Player.GetComponent<Controller3DExample>().enabled=true;
		Joystick.SetActive(true);
		PreferenceManager.setcarttutorial();
	}
	/// <summary>
	/// Resets the counter to 0 and polls it every 0.1 s until it reaches 1, then restores the
	/// joystick and hides the hand.
	/// </summary>
	IEnumerator superMoveTutorial(){
		yield return new WaitForSeconds(0.1f);
		Joystick.SetActive(false);
		
		SuperMoveButton.SetActive(true);
		SuperMoveHand.SetActive(true);
		Constants.tutorialIncremental=0;
		while (Constants.tutorialIncremental<1){
			yield return new WaitForSeconds(0.1f);
		}
		Joystick.SetActive(true);
		SuperMoveHand.SetActive(false);
		
	}
}
