// Stand-in for the ad SDK: there are no ads here, so each call prints what it asks for.
using System;

namespace ChartboostSDK {

	public class CBLocation {

		public static readonly CBLocation HomeScreen = new CBLocation("HomeScreen");

		readonly string name;

		CBLocation(string name) {
			this.name = name;
		}

		public override string ToString() {
			return name;
		}
	}

	public static class Chartboost {

		public static void cacheInterstitial(CBLocation location) {
			Console.WriteLine("ad cacheInterstitial " + location);
		}

		public static void showInterstitial(CBLocation location) {
			Console.WriteLine("ad showInterstitial " + location);
		}
	}
}
