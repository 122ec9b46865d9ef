/*
 * Moves the coin and cash displays to menu positions and back, and animates the top bar out of
 * view and into view. SetScreen saves each display's current local position before placing it.
 * SetRestScreenBar restores those saved positions and drops the bar in from above, so SetScreen
 * must run first, which Start does.
 */
using UnityEngine;
using System.Collections;

public class TopBarManipulator : MonoBehaviour {

	public GameObject Coin;
	public GameObject Cash;
	public GameObject Energy;
	public GameObject EnergyIcon;
	public GameObject EnergyBar;
	public GameObject EnergyButton;

	public Vector2 CoinPos;
	public Vector2 CashPos;
	public Vector2 EnergyPos;

	private  Vector3 RealCoinPos;
	private  Vector3 RealCashPos;
	private  Vector3 RealEnergyPos;

	private Vector3 RealTopBarPos = Vector3.zero;

	public MainMenu menu;
	private bool once = true;
	// Use this for initialization
	void Start () {
		SetMenuScreenBar (false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator OffBar (GameObject TopBar) {
		RealTopBarPos = transform.localPosition;
		// The target is 2060 units above this component's own position, not above TopBar's.
		TopBar.GetComponent<AnimatedMoveToPosition> ().positionTarget = new Vector3 (transform.localPosition.x, transform.localPosition.y+2060, transform.localPosition.z);
		TopBar.GetComponent <AnimatedMoveToPosition> ().time = 1.0f;
		yield return new WaitForSeconds (0.5f);
		TopBar.GetComponent<MeshRenderer> ().enabled = false;
		// After half a second the bar is hidden, snapped back to its saved spot, and its mover
		// disabled so it stays there.
		TopBar.transform.localPosition = RealTopBarPos;
		TopBar.GetComponent<AnimatedMoveToPosition>().enabled = false;
		SetScreen ();
		yield return null;
	}
	public void SetMenuScreenBar (bool FromBack) {
		if (!FromBack) {
			SetScreen ();
		}
	}

	void SetScreen () {
		RealCoinPos = Coin.transform.localPosition;
		// Calling this twice without a restore in between saves the moved positions as the
		// originals.
		Coin.transform.localPosition = new Vector3 (CoinPos.x, CoinPos.y, Coin.transform.localPosition.z);
		RealCashPos = Cash.transform.localPosition;
		Cash.transform.localPosition = new Vector3 (CashPos.x, CashPos.y, Cash.transform.localPosition.z);
		RealEnergyPos = Energy.transform.localPosition;
	}

	public void SetRestScreenBar () {
		RealTopBarPos = transform.localPosition;
		GetComponent<AnimatedMoveToPosition>().enabled = false; 
		// The bar starts 1030 units above its saved spot, and that saved spot becomes the mover's
		// target.
		gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x,gameObject.transform.localPosition.y+1030,gameObject.transform.localPosition.z);
		GetComponent<MeshRenderer>().enabled = true;
		GetComponent<AnimatedMoveToPosition>().time = 1.0f;
		GetComponent<AnimatedMoveToPosition>().positionTarget = RealTopBarPos;
		GetComponent<AnimatedMoveToPosition>().enabled = true; 
		Coin.transform.localPosition = RealCoinPos;
		Cash.transform.localPosition = RealCashPos;
	}
}
