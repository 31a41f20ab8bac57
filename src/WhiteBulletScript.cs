using UnityEngine;

public class WhiteBulletScript : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		// The bullet passes through the hero and the YBumper triggers but is destroyed by anything
		// else.
		if(other.tag != "Hero" && other.tag != "YBumper")
		{
			Destroy(gameObject);
		}
	}
}
