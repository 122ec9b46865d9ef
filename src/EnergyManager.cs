/*
 * Keeps a refilling energy meter as a 0-to-1 fraction that grows with frame time until it is full
 * after maxSecToRefillEnergy seconds, and stores it through PreferenceManager. The first instance
 * to Start becomes a static singleton kept across scenes, and the static wrappers forward to it,
 * so they need Start to have run. On pause and quit the fraction and close time are saved. On
 * resume, the saved fraction plus the wall-clock time away are turned back into seconds. Spending,
 * filling, bumping and setting the meter all rewrite secondsPlayed and the fraction together.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class EnergyManager : MonoBehaviour {

	public float maxSecToRefillEnergy = 600f; // sec to fill amx energy
	public float maxEnergy = 100; // max units of energy

	public float energyPerLevel = 10; // Energy required to play first level (should be part of level sttributes?)
	// 0 to 1
	private static float energyValue;
	private float secondsPlayed = 0f; // sec played
	private static EnergyManager instance = null;
	private static float fuelValuePreviousSession;

	private bool isReady = false;
	private bool waitingForSync = true;

	//EnergyManger event handler
	public static event Action<float> onEnergyUpdate;

	// Use this for initialization
	void Awake ()
	{
		// On Android, Awake runs the resume path once, so the meter starts from the saved value
		// plus the time away.
		if(Application.platform == RuntimePlatform.Android)
		{
			print("Hook for android");
			OnApplicationPause(false);
		}
		
	}
	void  Start ()
	{
		if(instance != null)
		{
			// A later copy destroys its own object, so one meter survives scene reloads.
			Destroy(this.gameObject);
			return;
		}

		instance = this;
		DontDestroyOnLoad(this.gameObject);
	}
	
	// Update is called once per frame
	void Update ()
	{
			secondsPlayed += Time.deltaTime;
			if(secondsPlayed >= maxSecToRefillEnergy)
			{

				secondsPlayed = maxSecToRefillEnergy; // max sec to fill
				// waitingForSync clears only once the meter is full and a SetEnergy call has set
				// isReady. Dropping below full sets it again.
				if(waitingForSync && isReady)
				{
					waitingForSync= false;
				}

			}
		else
			{
				waitingForSync = true;
			}
			// For example, 300 s of a 600 s refill gives 0.5, which EnergyValue reports as 50 of
			// 100 units.
			energyValue = secondsPlayed/maxSecToRefillEnergy; // percentage calculated based ont he
		
	}

	public static float EnergyValue
	{
		get {
			if(instance !=null)
				return energyValue * instance.maxEnergy;

			return 0;
		}
	}

	public static float EnergyValueMax {
		get { return instance.maxEnergy; }
	}

	public static float EnergyPercentage {
		get { return energyValue; }
	}

	public static float RemainingSeconds
	{
		get { return (1f-energyValue) * instance.maxSecToRefillEnergy; }
	}

	public static float TimeTillNextEnergy
	{
		get
		{
			// Splits the meter into ten steps and returns the time left in the current step. At
			// 0.43, frac is 4.3 and then 0.3, so with 600 s it returns 60 * 0.7 = 42 s.
			float frac = energyValue * 10;
			frac -= (int)frac;
			return (instance.maxSecToRefillEnergy / 10) *  (1-frac);
		}
	}

	void OnApplicationPause(bool pauseStatus) {
		if(pauseStatus){
			print ("OnApplicationPause");
			PreferenceManager.setGameCloseTime();
			PreferenceManager.setEnergyValue(energyValue);
			
		}
		else{
			print("OnApplicationResume");		
			fuelValuePreviousSession = PreferenceManager.getEnergyValue(); // the value from previous session
			// For example, a saved 0.25 of 600 s gives 150 s; 300 s closed raises it to 450 s, and
			// the result is capped at 600.
			secondsPlayed = maxSecToRefillEnergy * fuelValuePreviousSession; // secs from previous session
			DateTime closetime = PreferenceManager.getGameCloseTime();
			if(closetime != DateTime.MinValue)
				secondsPlayed += (float)(DateTime.Now - closetime).TotalSeconds; // secs that game remains closed will add to the sec played previous session
			
			if(secondsPlayed > maxSecToRefillEnergy)
				secondsPlayed = maxSecToRefillEnergy; // max sec to fill
			
			
			energyValue = secondsPlayed/maxSecToRefillEnergy; // percentage calculated
		}
	}

	private void incEnergyLocal()
	{
		float val = energyValue;
		val = val * 10;
		// Adds one tenth of the meter only if that stays at or under full. 0.45 becomes 4.5, then
		// 5.5, then 0.55. At 0.95, 10.5 fails the check and nothing changes.
		if(val+1 <=10)
		{
			val++;
			val /= 10;
			energyValue = val;
			secondsPlayed = maxSecToRefillEnergy * energyValue;
			PreferenceManager.setEnergyValue(energyValue);
			
		}

	}

	private void FillEnergyLocal()
	{
		secondsPlayed = maxSecToRefillEnergy;
		energyValue = secondsPlayed / maxSecToRefillEnergy;
		PreferenceManager.setEnergyValue(energyValue);
	}
	private void SetEnergyLocal(float curE, float maxE,float timeToFillOne)
	{
		secondsPlayed = curE * timeToFillOne;
		maxEnergy = maxE;
		// Derives the full-refill time from capacity. With maxE 100 and 6 s per unit it is 600 s,
		// and curE 40 gives 240 s, a fraction of 0.4.
		maxSecToRefillEnergy = maxE * timeToFillOne;
		energyValue = secondsPlayed / maxSecToRefillEnergy;
		isReady = true;
		if(energyValue>=0.99f)
		{
			waitingForSync = false;
		}
		PreferenceManager.setEnergyValue(energyValue);

		
	}
	
	private void SetEnergyLocal(float curE)
	{
		// Keeps the current capacity and refill time; the time per unit is maxSecToRefillEnergy /
		// maxEnergy.
		secondsPlayed = curE * (maxSecToRefillEnergy/maxEnergy);
		energyValue = secondsPlayed / maxSecToRefillEnergy;
		isReady = true;
		if(energyValue>=0.99f)
		{
			waitingForSync = false;
		}
		PreferenceManager.setEnergyValue(energyValue);
	}

	public static void incEnergy()
	{
		instance.incEnergyLocal();
	}

	public static void FillEnergy()
	{
		instance.FillEnergyLocal();
	}

	public static void SetEnergyValues(float curE, float maxE,float timeToFillOne)
	{
		instance.SetEnergyLocal(curE,maxE,timeToFillOne);
	}
	public static void SetEnergyValues(float curE)
	{
		instance.SetEnergyLocal(curE);
		// Only this overload raises onEnergyUpdate, and it passes the value in units.
		if(onEnergyUpdate != null)
		{
			onEnergyUpdate(EnergyValue);
		}
	}

	private void UseEnergyLocal()
	{
		// Spends energyPerLevel units: 10 of 100 removes 0.1 from the fraction, clamped at zero.
		energyValue -= energyPerLevel/maxEnergy;
		if(energyValue<0)
			energyValue = 0;
		
		secondsPlayed = maxSecToRefillEnergy * energyValue;
		PreferenceManager.setEnergyValue(energyValue);
	}

	public static void UseEnergy()
	{
		instance.UseEnergyLocal();
	}

	public static bool HasEnoughEnergyToPlay()
	{
		// Compares units, not the fraction, so with 100 max and 10 per level, a fraction of 0.1 is
		// enough.
		if(EnergyValue >= instance.energyPerLevel)
			return true;
		
		return false;
	}
	
	void OnApplicationQuit()
	{
		PreferenceManager.setGameCloseTime();
		PreferenceManager.setEnergyValue(energyValue);
		
		if(PreferenceManager.getNotificationStatus()){
			// Only when notifications are on, passes the seconds until full, as milliseconds, to
			// the handler on the FuelServiceManager-tagged object.
			GameObject.FindGameObjectWithTag("FuelServiceManager").GetComponent<FuelPushServiceHandler>().AppExit((int)(RemainingSeconds*1000));
		}

	}

	public static bool isInitalized() {
		if (instance == null)
			return false;
		return true;
		
	}
	

}
