using System;
using UnityEngine;

public class GenericTimer : MonoBehaviour
{
	public float maxSecToCompleteTimer = 600f; // sec to fill amx energy
	public float maxTimerValue = 100; // max units of energy
	public string id = "null";
	public string ID { get { return id; } set { id = value; } }// These ID should be unique Per timer....

	// 0 to 1
	private float timerValue;
	private float timerValuePreviousSession;
	private float secondsPlayed = 0f; // sec played

	// Use this for initialization
	void Awake ()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			print("Hook for android");
			OnApplicationPause(false);
		}
		
	}
	void Start ()
	{
		DontDestroyOnLoad(this.gameObject);
	}
	
	// Update is called once per frame
	void Update ()
	{
		secondsPlayed += Time.deltaTime;
		if(secondsPlayed > maxSecToCompleteTimer) // secs played  cant be more than the max secs to complete Timer
		{
			secondsPlayed = maxSecToCompleteTimer;
		}
		timerValue = secondsPlayed/maxSecToCompleteTimer; // percentage calculated based ont he
	}

	public  float TimerValue
	{
		get {
				return timerValue * maxTimerValue;

		}
	}

	public  float TimerValueMax {
		get { return maxTimerValue; }
	}

	public  float TimerPercentage {
		get { return timerValue; }
	}

	public  float RemainingSeconds
	{
		get { return (1f-timerValue) * maxSecToCompleteTimer; }
	}

	void OnApplicationPause(bool pauseStatus) {
		if(pauseStatus){
			PreferenceManager.setGenericTimerValue(id,timerValue);
		}
		else{
			print("OnApplicationResume");	
			timerValuePreviousSession = PreferenceManager.getGenericTimerValue(id); // the value from previous session
			secondsPlayed = maxSecToCompleteTimer * timerValuePreviousSession; // secs from previous session
			DateTime closetime = PreferenceManager.getGameCloseTime(); //GetClosetime gives the time at which thee game is opened last night since it is saved at pause and quit only
			if(closetime != DateTime.MinValue)
				secondsPlayed += (float)(DateTime.Now - closetime).TotalSeconds; // secs that game remains closed will add to the sec played previous session
			
			if(secondsPlayed > maxSecToCompleteTimer)
				secondsPlayed = maxSecToCompleteTimer; // max sec to fill
			
			
			timerValue = secondsPlayed/maxSecToCompleteTimer; // percentage calculated
		}
	}

	private void FillTimerLocal()
	{
		secondsPlayed = maxSecToCompleteTimer;
		timerValue = secondsPlayed / maxSecToCompleteTimer;
		PreferenceManager.setGenericTimerValue(id, timerValue);
	}

	public void FillTimer()
	{
		FillTimerLocal();
	}
	
	
	void OnApplicationQuit()
	{
		PreferenceManager.setGenericTimerValue(id, timerValue);
	}
	
	
	
}
