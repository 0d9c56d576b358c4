/*
 * Moves the ball forward at a constant speed along z and turns each new touch into a jump. The
 * jump is applied in the next physics step.
 */
using UnityEngine;

public class BallMovement : MonoBehaviour 
{
	public Sounds soundsObject;
	public float ballForwardSpeed = 5.0f;
	public float jumpUpForce = 10.0f;
	private bool jump; 
	private Rigidbody rb;
	
	void Awake()
	{
		rb = GetComponent<Rigidbody>();
	}
	
	void FixedUpdate()
	{
		if(jump)
		{
			// Zeroing vertical speed first gives every jump the same upward speed, whether the
			// ball was rising or falling.
			rb.velocity = new Vector3(0, 0, rb.velocity.z);
			rb.velocity += new Vector3(0,jumpUpForce,0);
			jump = false;
		}
		rb.velocity = new Vector3(0, rb.velocity.y, ballForwardSpeed);
	}
	
	void Update()
	{
		if(Input.touchCount > 0)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Began)
			{
				// Taps are ignored once the ball is at y 12 or higher.
				if(transform.position.y < 12.0f)
				{
					jump = true;
					soundsObject.PlayJumpUpSound();
				}
			}
		}
	}
	
	public void SetupBallGravityAndJump()
	{
		rb.useGravity = true;
		jump = true;
		soundsObject.PlayJumpUpSound();
	}
}
