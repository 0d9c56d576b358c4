/*
 * Lays out a row of obstacles along z and recycles them. When an Obstacle-tagged child enters this
 * object's trigger, its parent moves to the next free z slot with a new random height.
 * nextObstacleZposition always holds the slot after the farthest obstacle. All wall renderers
 * share one cloned material, so a single colour change recolours every obstacle.
 */
using UnityEngine;

public class ObstacleSpawn : MonoBehaviour 
{
	public GameObject obstacleObject;
	public GameController gameController;
	public Material wallMaterial;
	
	private float nextObstacleZposition;
	private Material cloneWallMaterial;

	public int initNumberOfObstacles = 5;
	public float distanceBetweenObstacles = 10.0f;
	public float firstObstacleZposition = 10.0f;
	public float yPositionRange = 10.0f;
	
	void Start()
	{
		SpawnInitialObstacles();
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.CompareTag("Obstacle"))
		{
			// The tag is on a child collider, so the parent, which is the whole obstacle, is
			// moved.
			PutObstacleAtEnd(other.transform.parent.gameObject);
		}
	}
	
	void SpawnInitialObstacles()
	{
		nextObstacleZposition = firstObstacleZposition;
		
		// This runtime copy keeps colour changes off the wallMaterial asset itself.
		cloneWallMaterial = (Material)Instantiate(wallMaterial);

		// With the defaults, the five obstacles sit at z 10, 20, 30, 40 and 50, leaving
		// nextObstacleZposition at 60.
		for(int i = 0; i < initNumberOfObstacles; i++)
		{
			GameObject obstacleClone = Instantiate(obstacleObject,
								new Vector3(0,Random.Range(-yPositionRange,yPositionRange),nextObstacleZposition), 
								Quaternion.identity) as GameObject;
			
			Renderer[] obstacleRenderers = obstacleClone.GetComponentsInChildren<Renderer>();
			foreach(Renderer r in obstacleRenderers)
			{
				// Cube-tagged children keep their own material, so pickups are not recoloured.
				if(r.gameObject.tag != "Cube")
				{
					r.material = cloneWallMaterial;
				}
			}
            if(gameController.hardMode)
            {
                // In hard mode, each receiver sets its wall's local height randomly.
                // DontRequireReceiver lets children without that method pass silently.
                obstacleClone.BroadcastMessage("RandomUpWallYposition", SendMessageOptions.DontRequireReceiver);
            }
			nextObstacleZposition += distanceBetweenObstacles;
		}
	}
	
	void PutObstacleAtEnd(GameObject obstacleObj)
	{
		obstacleObj.transform.position = new Vector3(0,Random.Range(-yPositionRange,yPositionRange), nextObstacleZposition);
        if(gameController.hardMode)
        {
            obstacleObj.BroadcastMessage("RandomUpWallYposition", SendMessageOptions.DontRequireReceiver);
        }
		// Re-rolls the bonus pickups on the recycled obstacle.
		obstacleObj.SendMessage("RandomPositionAndState", SendMessageOptions.DontRequireReceiver);
		nextObstacleZposition += distanceBetweenObstacles;
	}
	
	public Material GetCloneWallMaterial()
	{
		return cloneWallMaterial;
	}
}
