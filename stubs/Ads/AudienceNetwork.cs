// Plain stand-in for the Audience Network SDK: no ad network here. Loads succeed and say nothing;
// the callbacks exist for the menu's handlers and nothing raises them.
using System;
using UnityEngine;

namespace AudienceNetwork
{
	public class InterstitialAd
	{
		public Action InterstitialAdDidLoad, InterstitialAdWillLogImpression, InterstitialAdDidClick;
		public Action<string> InterstitialAdDidFailWithError;

		public InterstitialAd(string placementId) { }
		public void Register(GameObject gameObject) { }
		public void LoadAd() { }
		public void Dispose() { }
	}
}
