using UnityEngine;

/// <summary>
/// This app's name and package, and whether another package is installed, asked of Android through
/// UnityPlayer.currentActivity and its PackageManager.
/// </summary>
public class ElnonorUtilityAndroid
{
	private static AndroidJavaObject GetActivity()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		return jc.GetStatic<AndroidJavaObject>("currentActivity");
	}

	public static string GetGameName()
	{
		AndroidJavaObject activity = GetActivity();
		AndroidJavaObject packageManager = activity.Call<AndroidJavaObject>("getPackageManager");
		return packageManager.Call<string>("getApplicationLabel", activity.Call<AndroidJavaObject>("getApplicationInfo"));
	}

	public static string GetPackageName()
	{
		return GetActivity().Call<string>("getPackageName");
	}

	/// <summary>
	/// getPackageInfo throws NameNotFoundException for a package that is not installed.
	/// </summary>
	public static bool IsPackageInstalled(string aPackage)
	{
		try {
			AndroidJavaObject packageManager = GetActivity().Call<AndroidJavaObject>("getPackageManager");
			packageManager.Call<AndroidJavaObject>("getPackageInfo", aPackage, 0);
			return true;
		} catch (AndroidJavaException) {
			return false;
		}
	}
}
