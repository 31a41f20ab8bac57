using UnityEngine;

public class MenuScript : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void OnGUI()
	{
		// The buttons sit at an eighth and two thirds of the screen width, 1/1.3 of the way down.
		if (GUI.Button(new Rect(Screen.width / 8, Screen.height / 1.3f, 100, 30), "Normal Mode"))
		{
			// Scene index 1 is normal mode, 2 is hard mode; the scene index order in the build
			// settings must match.
			Application.LoadLevel(1);
		}
		if(GUI.Button(new Rect(Screen.width / 1.5f, Screen.height / 1.3f, 100, 30), "Hard Mode"))
		{
			Application.LoadLevel(2);
		}
	}
}
