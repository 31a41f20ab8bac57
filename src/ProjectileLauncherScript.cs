/*
 * Fires the projectile prefab at this object's position when the input button chosen by keyBinding
 * is pressed, then blocks further shots for coolDownTime seconds.
 */
using UnityEngine;


public class ProjectileLauncherScript : MonoBehaviour 
{
	public GameObject myProjectile;
	public char keyBinding;
	public float coolDownTime;
	private float coolDown;
	private Transform myTransform;

	// Use this for initialization
	void Start () 
	{
		// Starting at zero lets the first press fire at once.
		coolDown = 0;
		myTransform = gameObject.GetComponent<Transform>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		coolDown -= Time.deltaTime;
		if(coolDown <= 0)
		{
			// Clamping to exactly zero is what lets the equality test below pass.
			coolDown = 0;
		}
		if(coolDown == 0)
		{
			if(keyBinding == 'q' && Input.GetButtonDown("Fire1")||
			   keyBinding == 'w' && Input.GetButtonDown("Fire2")||
			   keyBinding == 'e' && Input.GetButtonDown("Fire3")||
			   keyBinding == 'r' && Input.GetButtonDown("Fire4"))  
			{
				Debug.Log("Got It");
				Vector3 launchPosition = new Vector3(myTransform.position.x, myTransform.position.y,0);
				Instantiate(myProjectile,launchPosition,Quaternion.identity);
				coolDown = coolDownTime;
			}
		}
	}
}
