/*
 * Plays sound effects from assigned audio sources. The destroy sound picks one of two sources
 * evenly, because Random.Range(0,2) gives 0 or 1.
 */
using UnityEngine;

public class Sounds : MonoBehaviour 
{
	public AudioSource jumpUpSound;
	public AudioSource gapPassedSound;
	public AudioSource destroySound1;
	public AudioSource destroySound2;
	public AudioSource pickUpSound;
	
	void Start () {
	
	}
	
	public void PlayJumpUpSound()
	{
		// Stopping first restarts the clip from the beginning when jumps come in quick succession.
		jumpUpSound.Stop();
		jumpUpSound.Play();
	}
	
	public void PlayGapPassedSound()
	{
		gapPassedSound.Play();
	}
	
	public void PlayDestroyBallSound()
	{
		if(Random.Range(0,2) == 0)
		{
			destroySound1.Play();
		}
		else
		{
			destroySound2.Play();
		}
	}
	
	public void PlayPickUpSound()
	{
		pickUpSound.Stop();
		pickUpSound.Play();
	}
}
