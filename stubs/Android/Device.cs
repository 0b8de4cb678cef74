// Stand-in for the Android device, which is not here: the Java classes the scripts reach through
// Unity's Android bridge, each under its Java name. This app's identity is set by Program; packages
// that the setting GAME_INSTALLED lists (comma separated) count as installed; the setting
// GAME_COUNTRY is the network's country code, from the telephony service that getSystemService("phone")
// gives (it has no public constructor). startActivity prints the intent as a `share` line.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.unity3d.player
{
	public class UnityPlayer
	{
		public static android.app.Activity currentActivity;
	}
}

namespace android.app
{
	public class Activity
	{
		private readonly string mPackageName;
		private readonly android.content.pm.PackageManager mPackageManager;

		public Activity(string packageName, string label, int versionCode)
		{
			mPackageName = packageName;
			mPackageManager = new android.content.pm.PackageManager(packageName, label, versionCode);
		}

		public string getPackageName()
		{
			return mPackageName;
		}

		public android.content.pm.PackageManager getPackageManager()
		{
			return mPackageManager;
		}

		public android.content.pm.ApplicationInfo getApplicationInfo()
		{
			return new android.content.pm.ApplicationInfo(mPackageName);
		}

		/// <summary>"phone" (Context.TELEPHONY_SERVICE) is the only service the scripts ask for.</summary>
		public object getSystemService(string name)
		{
			return name == "phone" ? new android.telephony.TelephonyManager() : null;
		}

		public void startActivity(android.content.Intent intent)
		{
			Engine.Print("share " + intent);
		}
	}
}

namespace android.content
{
	public class Intent
	{
		public static readonly string ACTION_SEND = "android.intent.action.SEND";
		public static readonly string EXTRA_TITLE = "android.intent.extra.TITLE";
		public static readonly string EXTRA_SUBJECT = "android.intent.extra.SUBJECT";
		public static readonly string EXTRA_TEXT = "android.intent.extra.TEXT";

		private string mAction;
		private string mType;
		private readonly List<string> mExtras = new List<string>();

		public Intent setAction(string action)
		{
			mAction = action;
			return this;
		}

		public Intent setType(string type)
		{
			mType = type;
			return this;
		}

		public Intent putExtra(string name, string value)
		{
			mExtras.Add(name + "=" + value);
			return this;
		}

		public override string ToString()
		{
			return mAction + " " + mType + " " + string.Join(" | ", mExtras);
		}
	}
}

namespace android.content.pm
{
	public class ApplicationInfo
	{
		public string packageName;

		public ApplicationInfo(string packageName)
		{
			this.packageName = packageName;
		}
	}

	public class PackageInfo
	{
		public int versionCode;
	}

	public class PackageManager
	{
		public class NameNotFoundException : Exception
		{
			public NameNotFoundException(string name) : base(name)
			{
			}
		}

		private readonly string mPackageName;
		private readonly string mLabel;
		private readonly int mVersionCode;

		public PackageManager(string packageName, string label, int versionCode)
		{
			mPackageName = packageName;
			mLabel = label;
			mVersionCode = versionCode;
		}

		public PackageInfo getPackageInfo(string packageName, int flags)
		{
			string installed = Environment.GetEnvironmentVariable("GAME_INSTALLED") ?? string.Empty;
			if (packageName == mPackageName) {
				return new PackageInfo { versionCode = mVersionCode };
			}
			if (Array.IndexOf(installed.Split(','), packageName) >= 0) {
				return new PackageInfo { versionCode = 1 };
			}
			throw new NameNotFoundException(packageName);
		}

		public string getApplicationLabel(ApplicationInfo info)
		{
			return info.packageName == mPackageName ? mLabel : info.packageName;
		}
	}
}

namespace android.telephony
{
	public class TelephonyManager
	{
		internal TelephonyManager()
		{
		}

		public string getNetworkCountryIso()
		{
			return Environment.GetEnvironmentVariable("GAME_COUNTRY") ?? string.Empty;
		}
	}
}
