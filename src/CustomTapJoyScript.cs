/*
 * On Android, attaches the thread to the Java VM and asks TapjoyPlugin to connect with logging on;
 * other platforms make no request. While the component is enabled, its handlers listen to the
 * plugin's connect events, and a successful connect reports an install action.
 */
using UnityEngine;
using System.Collections.Generic;


public class CustomTapJoyScript : MonoBehaviour
{
	private static string      ENABLE_LOGGING_ANDROID            = "enable_logging";

		
	void Start ()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			AndroidJNI.AttachCurrentThread();
		}
		
		Dictionary<string, object> flags = new Dictionary<string, object>();
		
		if (Application.platform == RuntimePlatform.Android)
		{
			flags.Add(ENABLE_LOGGING_ANDROID, true);
			TapjoyPlugin.RequestTapjoyConnect("YOUR_TAPJOY_APP_ID", "YOUR_TAPJOY_SECRET_KEY", flags);
		}
	}
	
	void OnEnable()
	{
		// Subscribing here and removing in OnDisable stops the static plugin events from reaching
		// a disabled component.
		TapjoyPlugin.connectCallSucceeded += HandleTapjoyConnectSuccess;
		TapjoyPlugin.connectCallFailed += HandleTapjoyConnectFailed;
	}
	
	void OnDisable()
	{
		TapjoyPlugin.connectCallSucceeded -= HandleTapjoyConnectSuccess;
		TapjoyPlugin.connectCallFailed -= HandleTapjoyConnectFailed;
	}
	
	public void HandleTapjoyConnectSuccess()
	{
		Debug.Log("C#: HandleTapjoyConnectSuccess");
		TapjoyPlugin.ActionComplete("YOUR_TAPJOY_INSTALL_ACTION_ID");
	}
	
	public void HandleTapjoyConnectFailed()
	{
		Debug.Log("C#: HandleTapjoyConnectFailed");
	}
}
