/*
 * Schedules and cancels the game's local push notifications around app pause and quit. When the
 * app pauses or quits, RegisterNotification resets the shared id counter to 1 and schedules a
 * fixed set of reminders through sendNotification, which gives each one the next id. It then saves
 * the final counter value in PreferenceManager. On resume, and 3.5 seconds after start,
 * cancelNotifications reads that saved value, cancels ids 1 through it and clears all
 * notifications, so the counter links scheduling and cancelling across runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class notificationRegisterInstances
{
	public enum notificationType
	{
		/// <summary>
		/// Numbering starts at 1, so chest is 2, dailyGift is 3 and offers is 4.
		/// </summary>
		itemUpgrade	=	1,
		chest,
		dailyGift,
		offers
	}


	public notificationType type;


	/// <summary>
	/// Only dailyGift has text; every other type falls through to an empty string.
	/// </summary>
	public string getMessage()
	{
		switch(type)
		{
		case notificationType.itemUpgrade	:	
			break;

		case notificationType.dailyGift:
			{
				return "My lord, Daily Gift is here. Go get it";
			}

		case notificationType.offers:
			break;
		}


		return string.Empty;
	}


	/// <summary>
	/// Callers treat the result as seconds until delivery and schedule only when it is above zero.
	/// </summary>
	public int getRemainingTime()
	{
		switch(type)
		{
		case notificationType.itemUpgrade	:	
			break;


		case notificationType.chest			:	
			break;

		case notificationType.dailyGift:
				return 0;
		}

		return 0;
	}
}

public class LocalPushNotificationManager : SingeltonBase<LocalPushNotificationManager>
{
	private List<notificationRegisterInstances> notificationInstances = new List<notificationRegisterInstances>();

	 /// <summary>
	 /// Highest id that ClearNotifications cancels; it is replaced by the saved count in
	 /// cancelNotifications.
	 /// </summary>
	 int totalNotifications	=	10;

	/// <summary>
	/// Next notification id; it increases after each send, so ids run 1, 2, 3 and so on.
	/// </summary>
	int count	=	1;
	public string gameName	=	string.Empty;

	IEnumerator Start()
	{
		if(notificationInstances ==null)
		{
			notificationInstances	=	new List<notificationRegisterInstances>();
		}



		gameName	=	"Christmas Escape Mission";


		yield return new WaitForSeconds(3.5f);

		cancelNotifications(true);
	}


	void OnEnable()
	{
	}

	void OnDisable()
	{
	}


	/// <summary>
	/// Removing shifts later entries down, so decrementing i re-checks the element that moved into
	/// the current slot.
	/// </summary>
	public void removeAllDailyGiftNot()
	{
		List<notificationRegisterInstances> toBeRemovedList	=	 new List<notificationRegisterInstances>();

		for(int i=0 ; i< notificationInstances.Count; i++)
		{
			if(notificationInstances[i].type == notificationRegisterInstances.notificationType.dailyGift)
			{
				notificationInstances.Remove(notificationInstances[i]);
				i--;
			}
		}
	}


	void cancelNotifications(bool shouldCalculateTimeDiff = true)
	{
		//set count as previous value if it exists 
		totalNotifications		=	PreferenceManager.GetNotificationCount();
		count	=	1;

		ClearNotifications();

		// undoNotifications passes false, which cancels without starting the delayed call by name.
		if(shouldCalculateTimeDiff)
			Invoke("getTroopController",1f);
	}


	public void AppExit_energyNotif()
	{
		// Timers at or below zero become -2, and only a positive energy time schedules a
		// notification.
		int energyTime	=	(int)EnergyManager.RemainingSeconds;

		if(energyTime <= 0)
			energyTime = -2;
		

		int troopNotifTime	=	-2;

		if(troopNotifTime <= 0)
			troopNotifTime = -2;


		int dailyGiftTime	=	(int)Constants.DailyTimer;

		if(dailyGiftTime <= 0)
			dailyGiftTime = -2;


		int weeklyGiftTime	=	(int)Constants.WeeklyTimer;

		if(weeklyGiftTime <= 0)
			weeklyGiftTime = -2;


		int monthlyGiftTime	=	(int)Constants.MonthlyTimer;

		if(monthlyGiftTime <= 0)
			monthlyGiftTime = -2;

		if(energyTime > 0)
			sendNotification(energyTime, gameName, "Your Energy is full come back.");
	}


	void ClearNotifications()
	{
		// The saved count is one past the last id. For example, three sends use ids 1 to 3 and
		// save 4, so this loop cancels 1 to 4.
		for (int i = 1; i <= totalNotifications; ++i) 
		{
			LocalNotification.CancelNotification (i);
		}

		LocalNotification.ClearNotifications ();
	}


	public void undoNotifications()
	{
		cancelNotifications(false);
	}

	void OnApplicationPause(bool isPause)
	{
		// Pausing schedules reminders; resuming cancels them.
		if (isPause) 
		{
			RegisterNotification ();
		} 
		else 
		{
			cancelNotifications();
		}
	}

	void sendNotification( int time , string title , string statement)
	{
		// Converts seconds to milliseconds, so 86400 becomes 86,400,000. An int overflows above
		// about 2,147,483 seconds.
		int ms = time * 1000;

		LocalNotification.SendNotification( count ,  ms , title ,
			statement ,
			new Color32( 0, 0, 255, 255 ), true ,true, true, "app_icon",null , "default");

		count++;
	}

	void gameRelatedNotifications()
	{

		try{
			// One of two one-day messages is picked at random; the two-day message is always sent.
			if(Random.value > 0.5f)
			{
				sendNotification(86400, gameName, "My lord, come back! We need you" );
			}
			else
			{
				sendNotification(86400, gameName,"Your Army Needs You.");
			}

			sendNotification(172800, gameName, "Santa is ready to distribute GIFTS!!");

		}catch(System.Exception ex)
		{
		}
	}

	void campaignRelatedNotifications()
	{
	}

	void troopRelatedNotifications()
	{
	}

	void heroRelatedNotifications()
	{
	}

	void chestRelatedNotification()
	{

		try{
			for(int i=0;i<notificationInstances.Count;i++)
			{
				if(notificationInstances[i].type == notificationRegisterInstances.notificationType.chest && notificationInstances[i].getRemainingTime()>0)
				{
					sendNotification(notificationInstances[i].getRemainingTime(), gameName, notificationInstances[i].getMessage());
				}
			}

		}catch(System.Exception ex)
		{
		}
	}

	void offerRelatedNotification()
	{

		try{
			for(int i=0;i<notificationInstances.Count;i++)
			{
				if(notificationInstances[i].type == notificationRegisterInstances.notificationType.offers && notificationInstances[i].getRemainingTime()>0)
				{
					sendNotification(notificationInstances[i].getRemainingTime(), gameName, notificationInstances[i].getMessage());
				}
			}

		}catch(System.Exception ex)
		{
		}
	}


	void previousNotifications()
	{
		// Delays are one hour and two hours.
		sendNotification(3600, gameName, "Energy refilled, come back and enjoy battle" );
		sendNotification(3600*2,gameName, "Your Army Needs You.");
		AppExit_energyNotif();
	}

	void dailyGiftRelatedNotification()
	{

		try{
			for(int i=0;i<notificationInstances.Count;i++)
			{
				if(notificationInstances[i].type == notificationRegisterInstances.notificationType.dailyGift && notificationInstances[i].getRemainingTime()>0)
				{
					sendNotification(notificationInstances[i].getRemainingTime(), gameName, notificationInstances[i].getMessage());
				}
			}

		}catch(System.Exception ex)
		{
		}
	}

	void firstTimeInappPurchaseNotification()
	{
	}

	public void RegisterNotification()
	{
		// Restarting at 1 reuses the ids that cancelNotifications clears. Two game sends, two
		// previous sends and an optional energy send leave count at 5 or 6.
		count				=	1;

		gameRelatedNotifications ();
		previousNotifications ();

		PreferenceManager.SetNotificationCount (count);
	}

	void OnApplicationQuit()
	{
		// Quitting schedules the same set as pausing.
		RegisterNotification ();
	}
}
