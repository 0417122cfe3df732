// Plain stand-in for the Google Mobile Ads (AdMob) SDK: no ad network here. Loads succeed and say
// nothing, a show prints "ad: AdMob"; the failure event exists for the menu's handler and nothing
// raises it.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs { }

	public class InterstitialAd
	{
		public InterstitialAd(string adUnitId) { }
#pragma warning disable 67
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
#pragma warning restore 67
		public void LoadAd(AdRequest request) { }
		public void Show() { Console.WriteLine("ad: AdMob"); }
	}
}
