/*
 * Shows the splash scene for two seconds, then loads the MainMenu scene.
 */
using UnityEngine;

public class SplashScript : MonoBehaviour 
{
	void Start () 
	{
		Invoke("LoadGame", 2.0f);
	}
	
	void LoadGame()
	{
		Application.LoadLevel("MainMenu");
	}
}
