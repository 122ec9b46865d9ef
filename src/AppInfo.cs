/// <summary>
/// Holds an app's version data: id, type, latest build number, store URL, an update flag, an alert
/// message and a reset-lists flag, the flags held as strings.
/// </summary>
public class AppInfo
{
	int _appId;
	int _appType ;
	int _latestBuildNumber;
	string appURL ;
	string _isUpdateAvailable;
	string _alertMessage;
	string _clearList;
	/// <summary>
	/// Only the three numbers and the URL get defaults here; isUpdateAvailable, message and
	/// isResetLocalLists stay null until set.
	/// </summary>
	public AppInfo()
	{
		appId = 0;
		_appType = 0;
		_latestBuildNumber = 0;
		appURL = string.Empty;
	}
	
	public int appId {
		get {
			return _appId;
		}
		set {
			_appId = value;
		}
	}
	
	public int appType {
		get {
			return _appType;
		}
		set {
			_appType = value;
		}
	}
	
	public int latestBuildNumber {
		get {
			return _latestBuildNumber;
		}
		set {
			_latestBuildNumber = value;
		}
	}
	
	/// <summary>
	/// marketURL reads and writes the appURL field, so both names refer to one value.
	/// </summary>
	public string marketURL {
		get {
			return appURL;
		}
		set {
			appURL = value;
		}
	}
	
	public string isUpdateAvailable {
		get {
			return _isUpdateAvailable;
		}
		set {
			_isUpdateAvailable = value;
		}
	}
	
	public string message {
		get {
			return _alertMessage;
		}
		set {
			_alertMessage = value;
		}
	}

	public string isResetLocalLists {
		get {
			return _clearList;
		}
		set {
			_clearList = value;
		}
	}
	
	

}
