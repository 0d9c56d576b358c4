/*
 * Each release of the primary mouse button saves ballicon.png at four times the screen resolution.
 */
using UnityEngine;

public class CaptureScreenShot : MonoBehaviour 
{
	void Update () 
	{
		if (Input.GetMouseButtonUp(0)) 
		{
			Application.CaptureScreenshot("ballicon.png", 4);
		}
	}
}
