// Stand-in for the Chartboost ad service (ChartboostSDK): initialised at once; it logs the caching asked
// of it and logs and counts the interstitials shown. No ad is fetched or drawn.
using UnityEngine;

namespace ChartboostSDK
{
	public enum CBLocation { HomeScreen }

	public static class Chartboost
	{
		public static int shown;

		public static bool isInitialized()
		{
			return true;
		}

		public static void cacheInterstitial(CBLocation pLocation)
		{
			Debug.Log("Chartboost caches an interstitial at " + pLocation);
		}

		public static void cacheInPlay(CBLocation pLocation)
		{
			Debug.Log("Chartboost caches in-play at " + pLocation);
		}

		public static void showInterstitial(CBLocation pLocation)
		{
			shown++;
			Debug.Log("Chartboost interstitial shown at " + pLocation);
		}
	}
}
