using UnityEngine;

/// <summary>
/// A map marker that follows its target.
/// </summary>
public class MapHandler : MonoBehaviour
{
	public Transform target;

	void Update ()
	{
		if (target) {
			transform.position = target.position;
		}
	}
}
