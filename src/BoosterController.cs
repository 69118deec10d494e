using UnityEngine;

/// <summary>
/// The booster panel that slides in once a level is chosen; its button goes on to vehicle
/// selection.
/// </summary>
public class BoosterController : MonoBehaviour
{
	public Animator _controller;

	void OnClick ()
	{
		MenuManager.Instance.SwitchNextMenu ();
	}
}
