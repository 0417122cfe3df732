// Plain stand-in for the StartApp SDK: no ad network here. Loads succeed and say nothing, a show
// prints "ad: StartApp", and the back key gets no exit ad (onBackPressed answers false).
using System;

namespace StartApp
{
	public static class StartAppWrapper
	{
		public interface AdEventListener { }

		public static void loadAd() { }
		public static void showAd() { Console.WriteLine("ad: StartApp"); }
		public static bool onBackPressed(string gameObjectName) { return false; }
	}
}
