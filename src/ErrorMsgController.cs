using UnityEngine;

/// <summary>
/// Error popup: shows msg, set by whoever opened it; a tap closes it.
/// </summary>
public class ErrorMsgController : MonoBehaviour
{
	public UILabel msgLabel;
	public string msg;

	void Start ()
	{
		msgLabel.text = msg;
	}

	void OnClick ()
	{
		Destroy (gameObject);
	}
}
