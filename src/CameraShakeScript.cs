using UnityEngine;

public class CameraShakeScript : MonoBehaviour 
{
	public float duration = .1f;
	public float deltaPosition = .1f;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	/// <summary>
	/// Does nothing yet, so hits on the hero call it without moving the camera.
	/// </summary>
	public void Shake()
	{
	}
}
