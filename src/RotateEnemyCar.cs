using UnityEngine;

/// <summary>
/// Turns a destroyed thief car's wreck; off until the car is destroyed.
/// </summary>
public class RotateEnemyCar : MonoBehaviour
{
	float speed = 90;

	void Awake ()
	{
		enabled = false;
	}

	void Update ()
	{
		transform.Rotate (0, Time.deltaTime * speed, 0);
	}
}
