// Stand-in for the Chartboost ad SDK, with no ad service: ads are cached in memory per location,
// caching and showing print, and showing uses the cached ad up.
using System.Collections.Generic;
using static System.Console;

namespace ChartboostSDK;

public enum CBLocation
{
	Startup,
	GameOver
}

public static class Chartboost
{
	static HashSet<CBLocation> cached = new();

	public static bool hasInterstitial(CBLocation location) => cached.Contains(location);

	public static void cacheInterstitial(CBLocation location)
	{
		cached.Add(location);
		WriteLine("ad cached: " + location);
	}

	public static void showInterstitial(CBLocation location)
	{
		cached.Remove(location);
		WriteLine("ad shown: " + location);
	}
}
