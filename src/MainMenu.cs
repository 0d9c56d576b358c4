/*
 * At start, shows a Startup interstitial if one is cached and otherwise asks for one to be cached.
 * PlayGame swaps to the difficulty canvas, and the other buttons quit or open the configured
 * links.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour 
{
	public string appURL;
	public string moreappsURL;
	public string crossPromoLink1;
	public GameObject exitButton;
	public GameObject mainMenuCanvas;
	public GameObject gameModeCanvas;

	void Start()
	{
		if(ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Startup))
            ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Startup);
        else
            ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Startup);
	}
	
	public void PlayGame()
	{
		mainMenuCanvas.SetActive(false);
		gameModeCanvas.SetActive(true);
	}
	
	public void ExitGame()
	{
		Application.Quit();
	}
	
	public void RateGame() 
	{
		Application.OpenURL(appURL);
	}
	
	public void MoreGamesLoad()
	{
		Application.OpenURL(moreappsURL);
	}
	
	public void ClickedAdIcon1()
	{
		Application.OpenURL(crossPromoLink1);
	}
}
