/*
 * Picks which of four input components drives the tank: keyboard, two joysticks, touch or one
 * joystick. Each click moves to the next mode in turn. Each switch first turns every controller
 * and both joystick objects off, then enables only the chosen one and its joystick, and writes the
 * mode's name on a label. Start applies nothing, so the scene's own setup holds until a click or a
 * call to setControl(int).
 */
using UnityEngine;

public class TmpJoyControl : MonoBehaviour {
	public GameObject tank;
	public GameObject SingleJoystick;
	public GameObject DoubleJoystick;
	public UILabel controlName;
	
	/// <summary>
	/// Static, so every instance shares the same current mode.
	/// </summary>
	private static int selectionIndex = 0;
	
	void Start () {

	}
	
	void OnClick () {
		selectionIndex = (selectionIndex + 1) % 4;
		setControl ();
	}
	
	private void setControl() {
		// Turning everything off first means only one controller and at most one joystick object
		// stay active.
		disableAll ();
		switch (selectionIndex) {
		case 0:
			controlName.text = "Control: Keyboard";	
			tank.GetComponent<KeyBoardController>().enabled = true;
			break;
		case 1:
			controlName.text = "Control: 2 Joysticks";
			tank.GetComponent<DoubleJoyStickController>().enabled = true;			
			NGUITools.SetActive(DoubleJoystick, true);
			break;
		case 2:
			controlName.text = "Control: Touch";
			tank.GetComponent<touchController>().enabled = true;
			break;
		case 3:
			controlName.text = "Control: 1 Joysticks";
			tank.GetComponent<SingleJoyStickController>().enabled = true;
			NGUITools.SetActive(SingleJoystick, true);
			break;
		default:
			tank.GetComponent<KeyBoardController>().enabled = true;
			break;
		}	
	}
	
	public void setControl(int sIndex) {
		disableAll ();
		selectionIndex = sIndex;
		switch (selectionIndex) {
		case 0:
			controlName.text = "Control: Keyboard";	
			tank.GetComponent<KeyBoardController>().enabled = true;
			break;
		case 1:
			controlName.text = "Control: 2 Joysticks";
			tank.GetComponent<DoubleJoyStickController>().enabled = true;			
			NGUITools.SetActive(DoubleJoystick, true);
			break;
		case 2:
			controlName.text = "Control: Touch";
			tank.GetComponent<touchController>().enabled = true;
			break;
		case 3:
			controlName.text = "Control: 1 Joysticks";
			tank.GetComponent<SingleJoyStickController>().enabled = true;
			NGUITools.SetActive(SingleJoystick, true);
			break;
		default:
			// Only an out-of-range index passed to setControl(int) gets here: the keyboard is
			// enabled, the label is left unchanged and the index is kept, so for 7 the next click
			// gives (7+1)%4 = 0.
			tank.GetComponent<KeyBoardController>().enabled = true;
			break;
		}	
	}
	
	private void disableAll() {
		tank.GetComponent<SingleJoyStickController>().enabled = false;			
		NGUITools.SetActive(SingleJoystick, false);
		tank.GetComponent<DoubleJoyStickController>().enabled = false;			
		NGUITools.SetActive(DoubleJoystick, false);
		tank.GetComponent<touchController>().enabled = false;
		tank.GetComponent<KeyBoardController>().enabled = false;
	}
}
