/*
 * Keeps the camera at its starting offset while following only the target's z position.
 */
using UnityEngine;

public class FollowPlayerCam : MonoBehaviour 
{
	public Transform target;
	private Vector3 offset;
	// Use this for initialization
	void Start () 
	{
		offset = transform.position;
	}
	
	void LateUpdate () 
	{
		// Offset is the camera's own start position, so x and y stay fixed and z is shifted by the
		// target's z.
		transform.position = new Vector3(0, 0, target.position.z) + offset;
	}
}
