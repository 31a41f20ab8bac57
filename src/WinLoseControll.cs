/*
 * Runs the round timer: running out calls Defeat, Victory comes from outside, and whichever
 * happens first sets the state, shows its banner and, after timeLingerAfterLevel seconds, loads
 * scene 0.
 */
using UnityEngine;

public class WinLoseControll : MonoBehaviour 
{
	
	public float totalGameTime = 80;
	public float timeLingerAfterLevel = 3;
	public GameObject victory;
	public GameObject defeat;
	public GameObject bossHealthBar;
	public float healthBarInitialScale;
	private Transform bossHealthTransform;
	private float countdown;
	/// <summary>
	/// 0 while playing, 1 after Victory, -1 after Defeat; the checks keep the first result.
	/// </summary>
	private int winLoseState = 0;
	private float lingerCountdown;

	// Use this for initialization
	void Start () 
	{
		lingerCountdown = timeLingerAfterLevel;
		countdown = totalGameTime;
		bossHealthTransform = bossHealthBar.GetComponent<Transform>();

	}
	
	// Update is called once per frame
	void Update () 
	{
		countdown -= Time.deltaTime;
		if(countdown <= 0)
		{
			Defeat();
		}
		lingerCountdown -= Time.deltaTime;
		if(winLoseState != 0 && lingerCountdown <= 0)
		{
			Application.LoadLevel(0);
		}
		HealthBarUpdate();
	}

	void HealthBarUpdate()
	{
		// The boss bar shrinks with remaining time; at 20 of 80 seconds left it is a quarter of
		// healthBarInitialScale.
		bossHealthTransform.localScale = new Vector2(healthBarInitialScale*(countdown/totalGameTime),1);
	}

	public void Victory()
	{
		if(winLoseState == 0)
		{
			winLoseState = 1;
			lingerCountdown = timeLingerAfterLevel;
			victory.SetActive(true);
		}
	}

	void Defeat()
	{
		if(winLoseState == 0)
		{
			winLoseState = -1;
			lingerCountdown = timeLingerAfterLevel;
			defeat.SetActive(true);
		}
	}
}
