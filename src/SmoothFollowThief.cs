using UnityEngine;

/// <summary>
/// The thief camera's target: the last car hit.
/// </summary>
public class SmoothFollowThief : MonoBehaviour
{
	public Transform target;
}
