/*
 * Spawns the projectile prefab on a repeating timer, half a unit below this object, with z set to
 * 0.
 */
using UnityEngine;

public class HeroFireProjectiles : MonoBehaviour 
{
	public GameObject myProjectile;
	public float coolDownTime;
	private float coolDown;
	private Transform myTransform;

	// Use this for initialization
	void Start () 
	{
		// Starting full means the first shot waits one whole coolDownTime.
		coolDown = coolDownTime;
		myTransform = gameObject.GetComponent<Transform>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		coolDown -= Time.deltaTime;
		if(coolDown <= 0)
		{
			coolDown = coolDownTime;
			Vector3 launchPosition = new Vector3(myTransform.position.x, myTransform.position.y - .5f,0);
			Instantiate(myProjectile,launchPosition,Quaternion.identity); 
		}
	}
}
