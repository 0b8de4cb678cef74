using UnityEngine;

/// <summary>
/// C# side of the com.outsource.alerthandler plug-in: network state, this app's version code,
/// store and web links, the feedback mail, and the 800x480 layout scaling.
/// </summary>
public class AlertHandlerPlugin
{
	private static AlertHandlerPlugin mInstance;

	public static AlertHandlerPlugin GetInstance()
	{
		if (mInstance == null) {
			mInstance = new AlertHandlerPlugin();
		}
		return mInstance;
	}

	public bool IsConnected()
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}

	/// <summary>
	/// Read from Android's PackageManager for this app's own package.
	/// </summary>
	public string getApplicationVersionCode()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject packageManager = activity.Call<AndroidJavaObject>("getPackageManager");
		AndroidJavaObject packageInfo = packageManager.Call<AndroidJavaObject>("getPackageInfo", ElnonorUtilityAndroid.GetPackageName(), 0);
		return packageInfo.Get<int>("versionCode").ToString();
	}

	/// <summary>
	/// An http(s) address opens as it is; anything else is a package name and opens its store page.
	/// </summary>
	public void OpenUrl(string aUrl)
	{
		if (aUrl.StartsWith("http://") || aUrl.StartsWith("https://")) {
			Application.OpenURL(aUrl);
		} else {
			Application.OpenURL("market://details?id=" + aUrl);
		}
	}

	public void sendEmail()
	{
		string subject = WWW.EscapeURL("Feedback for " + ElnonorUtilityAndroid.GetGameName()).Replace("+", "%20");
		Application.OpenURL("mailto:support@studio.example?subject=" + subject);
	}

	//ScaleX and ScaleY map the 800x480 design layout onto the screen
	public static float ScaleX(float x)
	{
		float aW = ((Screen.width - 800) / 800f) * 100;
		float aSW = (x * aW) / 100;
		return (x + aSW);
	}

	public static float ScaleY(float y)
	{
		float aH = ((Screen.height - 480) / 480f) * 100;
		float aSH = (y * aH) / 100;
		return (y + aSH);
	}
}
