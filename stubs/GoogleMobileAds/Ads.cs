// Stand-in for the Google Mobile Ads SDK, which needs an ad network that is not here: the ad size and
// request types, and banner / interstitial clients that implement the game's client interfaces. A
// banner prints `banner top|bottom shown|hidden`; no interstitial ever loads.
using UnityEngine;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public class AdRequest
	{
	}
}

namespace GoogleMobileAds.Android
{
	using GoogleMobileAds.Api;

	internal class BannerClient : IGoogleMobileAdsBannerClient
	{
		private string mPosition;

		public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			mPosition = position.ToString().ToLowerInvariant();
		}

		public void LoadAd(AdRequest request)
		{
		}

		public void ShowBannerView()
		{
			Engine.Print("banner " + mPosition + " shown");
		}

		public void HideBannerView()
		{
			Engine.Print("banner " + mPosition + " hidden");
		}

		public void DestroyBannerView()
		{
		}
	}

	internal class InterstitialClient : IGoogleMobileAdsInterstitialClient
	{
		public void CreateInterstitialAd(string adUnitId)
		{
		}

		public void LoadAd(AdRequest request)
		{
		}

		public bool IsLoaded()
		{
			return false;
		}

		public void ShowInterstitial()
		{
		}

		public void DestroyInterstitial()
		{
		}
	}
}
