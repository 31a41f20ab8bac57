/*
 * Moves the hero at a constant velocity, flipping the x sign on Bumper triggers and the y sign on
 * YBumper triggers, and lets other scripts change the speed while keeping direction.
 */
using UnityEngine;

public class HeroMovementScript : MonoBehaviour 
{
	public float initialVelocityX;
	public float initialVelocityY;
	private float velocityX;
	private float velocityY;
	private Rigidbody2D myRGBD;


	// Use this for initialization
	void Start () 
	{
		velocityX = initialVelocityX;
		velocityY = initialVelocityY;
		myRGBD = gameObject.GetComponent<Rigidbody2D>();
		myRGBD.velocity = new Vector2(velocityX, velocityY);
	}

	void OnTriggerEnter2D (Collider2D other) 
	{
		if(other.tag == "Bumper")
		{
			velocityX = -velocityX;
			myRGBD.velocity = new Vector2(velocityX, velocityY);
		}
		if(other.tag == "YBumper")
		{
			velocityY = -velocityY;
			myRGBD.velocity = new Vector2(velocityX, velocityY);
		}
	}

	public void SetVelocityX(float newVelocity)
	{
		// The sign of the current velocity decides the new one: moving left at -2 with newVelocity
		// 3 gives -3.
		if(velocityX >= 0)
		{
			velocityX = newVelocity;
		}
		else
		{
			velocityX = -newVelocity;
		}
		myRGBD.velocity = new Vector2(velocityX, velocityY);
	}
	public void SetVelocityY(float newVelocity)
	{
		if(velocityY >= 0)
		{
			velocityY = newVelocity;
		}
		else
		{
			velocityY = -newVelocity;
		}
		myRGBD.velocity = new Vector2(velocityX, velocityY);
	}

	void Update()
	{

	}
}
