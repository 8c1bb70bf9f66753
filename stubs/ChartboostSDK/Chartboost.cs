// A plain stand-in for the Chartboost SDK (not Chartboost's code): no network and no money. Showing an
// interstitial at a named location writes it to the host's log.
using UnityEngine;

namespace ChartboostSDK
{
	public class CBLocation
	{
		readonly string name;

		CBLocation(string name) { this.name = name; }

		public static CBLocation locationFromName(string name) => new CBLocation(name);

		public override string ToString() => name;
	}

	public static class Chartboost
	{
		public static void showInterstitial(CBLocation location) => Host.Record("ad chartboost interstitial at " + location);
	}
}
