// Plain stand-in for the Chartboost SDK: no ad network here. A show prints "ad: Chartboost"; the
// failure event exists for the menu's handler and nothing raises it.
using System;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation();
	}

	public enum CBImpressionError { Internal }

	public static class Chartboost
	{
#pragma warning disable 67
		public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
#pragma warning restore 67
		public static void showInterstitial(CBLocation location) { Console.WriteLine("ad: Chartboost"); }
	}
}
