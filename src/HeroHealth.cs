/*
 * Tracks the hero's health from tagged trigger hits, each costing its own damage, destroying the
 * hitting object and shaking the camera; Update scales the health bar and, once health reaches
 * zero, stops the hero's firing and calls Victory on the controller a single time.
 */
using UnityEngine;

public class HeroHealth : MonoBehaviour 
{
	public int maxHealth;
	public int redBeamDamage;
	public int blueBeamDamage;
	public int superCannonBallDamage;
	public int fastCannonBallDamage;
	public GameObject gameController;
	private WinLoseControll myControllScript;
	private int currentHealth;
	private HeroFireProjectiles myHeroProjectilesScript;
	/// <summary>
	/// Keeps the zero-health branch in Update from running more than once.
	/// </summary>
	private bool Alive = true;
	public GameObject heroHealthBar;
	public float healthBarScale;
	private Transform healthBarTransform;
	public GameObject myCamera;
	private CameraShakeScript myShakeScript;

	// Use this for initialization
	void Start () 
	{
		currentHealth = maxHealth;
		myControllScript = gameController.GetComponent<WinLoseControll>();
		healthBarTransform = heroHealthBar.GetComponent<Transform>();
		myHeroProjectilesScript = gameObject.GetComponent<HeroFireProjectiles>();
		myShakeScript = myCamera.GetComponent<CameraShakeScript>();
	}

	/// <summary>
	/// The four tag checks are separate ifs, but an object has one tag, so one hit applies at most
	/// one damage.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.tag == "RedBeam")
		{
			currentHealth -= redBeamDamage;
			Destroy(other.gameObject);
			myShakeScript.Shake();
			Debug.Log("Health: " + currentHealth);
		}
		if(other.tag == "BlueBeam")
		{
			currentHealth -= blueBeamDamage;
			Destroy(other.gameObject);
			myShakeScript.Shake();
			Debug.Log("Health: " + currentHealth);
		}
		if(other.tag == "SuperCannonBall")
		{
			currentHealth -= superCannonBallDamage;
			Destroy(other.gameObject);
			myShakeScript.Shake();
			Debug.Log("Health: " + currentHealth);
		}
		if(other.tag == "FastCannonBall")
		{
			currentHealth -= fastCannonBallDamage;
			Destroy(other.gameObject);
			myShakeScript.Shake();
			Debug.Log("Health: " + currentHealth);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(currentHealth <= 0 && Alive)
		{
			Alive = false;
			myHeroProjectilesScript.enabled = false;
			myControllScript.Victory();
		}
		// The float cast avoids integer division; with maxHealth 100 and health 40, the bar is 0.4
		// of healthBarScale wide.
		healthBarTransform.localScale = new Vector2(healthBarScale * ((float)currentHealth/maxHealth),1);
	}
}
