/*
 * Flies a jet from its start position toward the player along its forward axis. When the jet
 * passes the player's z, it spawns a burst of pooled bombs with random tilts. Five seconds later
 * it stops the flight, raises OnAirstrikeComplete and hides the jet. setPowerDetails derives the
 * bomb count and Constants.AIRSTRIKE_DAMAGE from the stored air strike level. Start must run
 * before launchStrike, because it sizes the bomb pool from that count.
 */
using UnityEngine;
using System.Collections;

public class AirStrikeScript : MonoBehaviour {
	private const float MAX_THROW_ANGLE = 15;//"In Degrees"
	private const float DROP_BOMB_DISTANCE=0.2f;
	private const float ROTATION_SPEED=100;
	public static event System.Action OnAirstrikeComplete;
	public GameObject player;
	public GameObject jet;
	float distance;
	public float SPEED = 100;
	public AirStrikeBomb bombPrefab;
	int mAirStrikeLevel;
	int mTotalBombs;
	bool bombsDropped;
	Vector3 startingPos;

	public AudioSource jetSound;
	public AudioSource launchSound;

	void Start () {
		setPowerDetails ();
		// The pool is sized by the bomb count of the level read just above, so one drop can spawn
		// the whole burst.
		ObjectPool.CreatePool<AirStrikeBomb> (bombPrefab, mTotalBombs);
	}

	public void launchStrike(){
		resetPowerSettings ();
		StartCoroutine ("moveJets");
		Methods.playSound (jetSound);
	}

	public void resetPowerSettings(){
		bombsDropped = false;
		jet.SetActive (true);
		// startingPos was captured by the last setPowerDetails call, and setPowerDetails is called
		// again just below, so a relaunch starts where the previous launch started.
		jet.transform.position = startingPos;
		jet.transform.LookAt (player.transform.position);
		// Zeroing the pitch keeps the jet level, so flying along forward does not dive toward the
		// player.
		jet.transform.eulerAngles = new Vector3 (0,jet.transform.eulerAngles.y,jet.transform.eulerAngles.z);
		setPowerDetails ();
	}

	IEnumerator moveJets(){
		while (true) {
			yield return new WaitForEndOfFrame();
			distance = jet.transform.position.z-player.transform.position.z;
			// The jet moves SPEED*deltaTime a frame, so the window is at least that wide or it is flown past.
			if(Mathf.Abs(distance)<Mathf.Max(DROP_BOMB_DISTANCE, SPEED*Time.deltaTime) && !bombsDropped){
				Methods.playSound(launchSound);
				// Set before spawning, so each launch drops only one burst even though the jet
				// stays in the window for several frames.
				bombsDropped=true;
				for (int i = 0; i < mTotalBombs; i++) {
					// The integer Range gives 0 to 99, so -1 is picked for 51 to 99, 49 times in
					// 100.
					float zSign = (Random.Range(0,100)>50)?-1:1;
					float xSign = (Random.Range(0,100)>50)?-1:1;
					// Each bomb tilts by up to MAX_THROW_ANGLE degrees on x and z, with the signs
					// chosen above.
					AirStrikeBomb bomb = bombPrefab.Spawn(jet.transform.position,Quaternion.Euler(xSign*Random.Range(0,MAX_THROW_ANGLE),0,zSign*Random.Range(0,MAX_THROW_ANGLE)));
					bomb.dropBomb(player.transform.position.y);					
				}
				StartCoroutine("recycleSelf");
			}
			jet.transform.position+= jet.transform.forward * SPEED *Time.deltaTime;
			yield return Methods._sync(this);
		}
	}
	
	IEnumerator recycleSelf(){
		yield return new WaitForSeconds (5f);
		StopCoroutine ("moveJets");
		if(OnAirstrikeComplete!=null)
			OnAirstrikeComplete.Invoke();
		jet.SetActive (false);
	}

	public void setPowerDetails(){
		startingPos = jet.transform.position;
		mAirStrikeLevel = PreferenceManager.getAirStrikeLevel ();
		if (mAirStrikeLevel >= Constants.LV_AIRSTRIKE_3) {
			mTotalBombs=18;
		}else if (mAirStrikeLevel >= Constants.LV_AIRSTRIKE_2) {
			mTotalBombs=14;
		}else{
			mTotalBombs=10;
		}
		// For example, level 2 gives 30 + 2 * 5 = 40 damage.
		Constants.AIRSTRIKE_DAMAGE = 30+mAirStrikeLevel * 5;
	}
}
