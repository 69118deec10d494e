using UnityEngine;

/// <summary>
/// The follow camera's height and distance. They are static, so any instance can put them back.
/// </summary>
public class SmoothFollow : MonoBehaviour
{
	const float defaultHeight = 5f;
	const float defaultDistance = 10f;
	public static float height = defaultHeight;
	public static float distance = defaultDistance;

	public void SetHeightandDistance ()
	{
		height = defaultHeight;
		distance = defaultDistance;
	}
}
