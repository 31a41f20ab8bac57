using UnityEngine;

public class ProjectileMovementScript : MonoBehaviour 
{
	public float xVelocity;
	public float yVelocity;
	private Rigidbody2D myRGBD;

	// Use this for initialization
	void Start () 
	{
		myRGBD = gameObject.GetComponent<Rigidbody2D>();
		// Velocity is set once, so the projectile keeps going at that speed unless physics changes
		// it.
		myRGBD.velocity = new Vector2(xVelocity,yVelocity);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
