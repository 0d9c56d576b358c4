/*
 * Sets this wall's local height to 17 minus a random amount up to 1.5, giving a value between 15.5
 * and 17.
 */
using UnityEngine;

public class ObstacleUpYposition : MonoBehaviour 
{
	private float initialYPosition = 17.0f;
	
	public void RandomUpWallYposition()
	{
		Vector3 tempPosition = transform.localPosition;
		tempPosition.y = initialYPosition - Random.Range(0,1.5f);
		transform.localPosition = tempPosition;
	}
}
