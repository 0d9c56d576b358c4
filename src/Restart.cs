/*
 * Reloads the currently loaded scene, recreating all of its objects.
 */
using UnityEngine;

public class Restart : MonoBehaviour 
{
	public void RestartGame()
	{
		Application.LoadLevel(Application.loadedLevel);
	}
}
