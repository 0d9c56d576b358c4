/*
 * Public LoadMainMenu replaces the current scene with the scene named MainMenu.
 */
using UnityEngine;

public class BackToMainMenu : MonoBehaviour 
{
	public void LoadMainMenu()
	{
		Application.LoadLevel("MainMenu");
	}
}
