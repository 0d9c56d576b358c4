/*
 * Watches the ball for the end of a run and for scoring. A fall below y -12 or a hit on a
 * Wall-tagged collider runs the end sequence: particles, a destroy sound, GameController.GameOver,
 * and hiding the ball. Triggers tagged Score or Cube each add one point, and a Cube is also
 * hidden.
 */
using UnityEngine;

public class BallCollision : MonoBehaviour 
{
	public GameController gameController;
	public Sounds soundsObject;
	public GameObject particlesDestroy;
	private bool ballCollided;
	private Transform myTransform;

	void Awake()
	{
		myTransform = GetComponent<Transform>();
	}
	
	void Update () 
	{
		if(!ballCollided)
		{
			if(myTransform.position.y < -12)
			{
				DeactivateBallAndGameOver();
			}
		}
	}
	
    void OnTriggerEnter(Collider other)
    {
		if(other.gameObject.CompareTag("Score"))
		{
			gameController.AddScore(1);
			soundsObject.PlayGapPassedSound();
		}
		else if(other.gameObject.CompareTag("Cube"))
		{
			other.gameObject.SetActive(false);
			gameController.AddScore(1);
			soundsObject.PlayPickUpSound();
		}
    }
	
	void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.CompareTag("Wall"))
		{
			if(!ballCollided)
			{
				DeactivateBallAndGameOver ();
			}
		}
	}
	
	void DeactivateBallAndGameOver()
	{
		// Set first, so that neither the Update fall check nor a later Wall hit repeats the end
		// sequence.
		ballCollided = true;
		Instantiate(particlesDestroy, transform.position, Quaternion.identity);
		soundsObject.PlayDestroyBallSound();
		gameController.GameOver();
		gameObject.SetActive(false);
	}
}
