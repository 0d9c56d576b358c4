/*
 * Each bonus object is shown at a random local height between -5 and 5. It is then hidden with a
 * one-in-three chance, since Random.Range(0,3) yields 0, 1 or 2.
 */
using UnityEngine;

public class BonusObjectPosition : MonoBehaviour 
{
	public GameObject[] bonusObjects;
	
	void Start () 
	{
		RandomPositionAndState();
	}
	
	void Update () 
	{
	
	}
	
	public void RandomPositionAndState()
	{
		foreach(GameObject o in bonusObjects)
		{
			o.SetActive(true);
			o.transform.localPosition = new Vector3(0, Random.Range(-5f,5f), o.transform.localPosition.z);
			if(Random.Range(0,3) == 0)
			{
				o.SetActive(false);
			}
		}
	}
}
