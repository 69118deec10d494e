/*
 * Spins its object about the Y axis at 10 degrees per second.
 */
using UnityEngine;

public class RotateCarStand : MonoBehaviour {

	private float	speed = 10;
	
	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate()
	{
		transform.Rotate(0, Time.deltaTime*speed,0);	
	}
}
