/*
 * GameController starts the coroutine by name. It eases a material toward a random colour for
 * colorWallsLerpTime seconds.
 */
using UnityEngine;
using System.Collections;

public class ColorChange : MonoBehaviour 
{
	public float colorWallsLerpTime = 2.0f;
	
	void Start () 
	{
	}
	
	IEnumerator ChangeObstaclesColor(Material wallMaterial)
	{
		float currentLerpTime = 0.0f;
		Color randomColor = new Color(Random.value, Random.value, Random.value);
		while(currentLerpTime < colorWallsLerpTime)
		{
			// Each frame closes 5 times deltaTime of the remaining gap, so the colour approaches
			// the target without an exact final step.
			wallMaterial.color = Color.Lerp(wallMaterial.color, randomColor, 5.0f * Time.deltaTime);
			currentLerpTime += Time.deltaTime;
			yield return null;
		}
		
	}
}
