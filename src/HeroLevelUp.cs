/*
 * Raises the hero's speed in timed steps: every timeBetweenLevels seconds LevelUp moves from level
 * 1 to 2, 3, then 4, passing that level's speeds to the movement script.
 */
using UnityEngine;

public class HeroLevelUp : MonoBehaviour 
{
	public float timeBetweenLevels;
	public float levelTwoX;
	public float levelTwoY;
	public float levelThreeX;
	public float levelThreeY;
	public float levelFourX;
	public float levelFourY;
	private HeroMovementScript myMovementScript;
	private float countdown;
	private int currentLevel = 1;

	// Use this for initialization
	void Start () 
	{
		countdown = timeBetweenLevels;
		myMovementScript = gameObject.GetComponent<HeroMovementScript>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		countdown -= Time.deltaTime;
		if(countdown <= 0)
		{
			LevelUp();
			countdown = timeBetweenLevels;
		}
	}

	/// <summary>
	/// At level 4 no branch matches, so later calls change nothing while the timer keeps resetting.
	/// </summary>
	void LevelUp()
	{
		if(currentLevel == 1)
		{
			currentLevel = 2;
			// Only magnitudes are passed; the movement script keeps the current direction sign.
			myMovementScript.SetVelocityX(levelTwoX);
			myMovementScript.SetVelocityY(levelTwoY);
		}
		else if(currentLevel == 2)
		{
			currentLevel = 3;
			myMovementScript.SetVelocityX(levelThreeX);
			myMovementScript.SetVelocityY(levelThreeY);
		}
		else if(currentLevel == 3)
		{
			currentLevel = 4;
			myMovementScript.SetVelocityX(levelFourX);
			myMovementScript.SetVelocityY(levelFourY);
		}
	}
}
