using UnityEngine;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

/// <summary>
/// The ads: a top and a bottom banner, and the full-screen ad shown before a scene. None shows in
/// the full version (set only by the ad status server's answer 3); mBeginningTiming = 1 (offline, or
/// the ad status answer 4) skips the full-screen ad at the start.
/// </summary>
public class InitializeAddHandler
{
	public enum AddPosition { Start };

	private const string BANNER_AD_UNIT_ID = "banner-ad-unit";
	private const string INTERSTITIAL_AD_UNIT_ID = "interstitial-ad-unit";

	public static int mBeginningTiming = 0;
	public static bool mIsApplicationFullVersion = false;

	public static InitializeAddHandler _GoogleBannerTopAd = new InitializeAddHandler(AdPosition.Top);
	public static InitializeAddHandler _GoogleBannerBottomAd = new InitializeAddHandler(AdPosition.Bottom);

	private static IGoogleMobileAdsInterstitialClient mInterstitial;

	private IGoogleMobileAdsBannerClient mBanner = new GoogleMobileAds.Android.BannerClient();

	private InitializeAddHandler(AdPosition aPosition)
	{
		mBanner.CreateBannerView(BANNER_AD_UNIT_ID, AdSize.Banner, aPosition);
		mBanner.LoadAd(new AdRequest());
	}

	public void ShowGoogleBannerAdd()
	{
		if (mIsApplicationFullVersion) {
			return;
		}
		mBanner.ShowBannerView();
	}

	public void HideGoogleBanner()
	{
		mBanner.HideBannerView();
	}

	/// <summary>
	/// Shows the full-screen ad for this point, then loads the scene; when no ad may or can show,
	/// the scene loads at once.
	/// </summary>
	public static void StartSkipFullAdd(AddPosition aPosition, string aScene)
	{
		if (mInterstitial == null) {
			mInterstitial = new GoogleMobileAds.Android.InterstitialClient();
			mInterstitial.CreateInterstitialAd(INTERSTITIAL_AD_UNIT_ID);
			mInterstitial.LoadAd(new AdRequest());
		}
		if (!mIsApplicationFullVersion && mBeginningTiming != 1 && mInterstitial.IsLoaded()) {
			mInterstitial.ShowInterstitial();
		}
		Application.LoadLevel(aScene);
	}
}
