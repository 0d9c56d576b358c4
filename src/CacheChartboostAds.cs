/*
 * At start, asks Chartboost to preload interstitials for the Startup and GameOver locations.
 */
using UnityEngine;
using ChartboostSDK;

public class CacheChartboostAds : MonoBehaviour 
{
	
	void Start () 
	{
		Chartboost.cacheInterstitial(CBLocation.Startup);
		Chartboost.cacheInterstitial(CBLocation.GameOver);
	}
}
