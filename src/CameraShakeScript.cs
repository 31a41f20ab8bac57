using UnityEngine;

public class CameraShakeScript : MonoBehaviour 
{
	public float duration = .1f;
	public float deltaPosition = .1f;
	private Transform myTransform;
	private Vector3 restPosition;
	private float shakeCountdown;

	// Use this for initialization
	void Start () 
	{
		myTransform = gameObject.GetComponent<Transform>();
		restPosition = myTransform.position;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(shakeCountdown > 0)
		{
			shakeCountdown -= Time.deltaTime;
			myTransform.position = new Vector3(restPosition.x + Random.Range(-deltaPosition, deltaPosition),
			                                   restPosition.y + Random.Range(-deltaPosition, deltaPosition), restPosition.z);
		}
		else
		{
			myTransform.position = restPosition;
		}
	}

	/// <summary>
	/// Shakes the camera for duration seconds, a new offset of up to deltaPosition in x and y each
	/// frame, then puts it back at rest; a Shake during a shake starts it again.
	/// </summary>
	public void Shake()
	{
		shakeCountdown = duration;
	}
}
