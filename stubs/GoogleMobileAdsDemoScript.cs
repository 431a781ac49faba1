// Stand-in for the ad service's interstitial script: no network is reached, no ad is shown; it only
// writes what the ad would do.
using System;

public class GoogleMobileAdsDemoScript {
	static bool loaded;

	public static void RequestInterstitial() {
		loaded = true;
		Console.WriteLine("interstitial requested");
	}

	public static void ShowInterstitial() {
		if (loaded) {
			loaded = false;
			Console.WriteLine("interstitial shown");
		}
	}
}
