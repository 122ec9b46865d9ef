/*
 * Connects app pause and resume to an Android plugin class through JNI. Pausing, when
 * notifications are enabled and the energy manager is initialized, calls appExit with the
 * remaining energy time in milliseconds. Resuming, and starting up, call StopService instead. The
 * object persists across scene loads.
 */
using UnityEngine;

public class FuelPushServiceHandler : MonoBehaviour
{
	public static AndroidJavaObject fuelPushServiceApi;
	
	void Start()
	{
        // Attaches the current thread to the Java VM before any plugin call, then resumes through
        // the component found on the object tagged FuelServiceManager.
        DontDestroyOnLoad(gameObject);
        AndroidJNI.AttachCurrentThread();
        GameObject.FindGameObjectWithTag("FuelServiceManager").GetComponent<FuelPushServiceHandler>().AppResume();
	}

    // Update is called once per frame
    void Update()
    {

    }

    public void AppExit(int timeToNotify)
    {
        // A delay of zero or less is replaced by -2000, so the plugin gets a negative value
        // instead.
        if (timeToNotify <= 0)
        {
            timeToNotify = -2000;
        }

        int troopNotifTime = -2;
        if (troopNotifTime <= 0)
        {
            troopNotifTime = -2;
        }

        int dailyGiftTime = (int)Constants.DailyTimer;
        if (dailyGiftTime <= 0)
        {
            dailyGiftTime = -2;
        }
        int weeklyGiftTime = (int)Constants.WeeklyTimer;
        if (weeklyGiftTime <= 0)
        {
            weeklyGiftTime = -2;
        }
        int monthlyGiftTime = (int)Constants.MonthlyTimer;
        if (monthlyGiftTime <= 0)
        {
            monthlyGiftTime = -2;
        }
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                using (AndroidJavaClass pluginClass = new AndroidJavaClass("com.velmevo.fuelPushManager.MainActivity"))
                {
                    // Only timeToNotify comes from the caller; the other five arguments are fixed
                    // values.
                    pluginClass.CallStatic("appExit", timeToNotify, 172800, -100, -100, -100, -100);
                }
            }
        }
    }

    public void AppResume()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                using (AndroidJavaClass pluginClass = new AndroidJavaClass("com.velmevo.fuelPushManager.MainActivity"))
                {
                    pluginClass.CallStatic("StopService");
                }
            }
        }
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            if (PreferenceManager.getNotificationStatus() && EnergyManager.isInitalized())
            {
                // RemainingSeconds is converted to milliseconds and truncated, so 90.5 seconds
                // becomes 90500.
                AppExit((int)(EnergyManager.RemainingSeconds * 1000));
            }
        }
        else
        {
            print("OnApplicationResume");
            AppResume();
        }
    }
}
