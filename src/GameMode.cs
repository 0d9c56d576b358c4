/*
 * The difficulty buttons store 0 for easy or 1 for hard under Difficulty in PlayerPrefs and then
 * load MainGame, where GameController reads the value. BackToMenu swaps the canvases back.
 */
using UnityEngine;

public class GameMode : MonoBehaviour 
{
	public GameObject mainMenuCanvas;
	public GameObject gameModeCanvas;

   	public void PlayEasyMode()
	{
		PlayerPrefs.SetInt("Difficulty", 0);
		Application.LoadLevel("MainGame");
	}
	
	public void PlayHardMode()
	{
		PlayerPrefs.SetInt("Difficulty", 1);
		Application.LoadLevel("MainGame");
	}
	
	public void BackToMenu()
	{
		gameModeCanvas.SetActive(false);
		mainMenuCanvas.SetActive(true);
	}
}
