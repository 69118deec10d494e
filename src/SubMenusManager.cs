using UnityEngine;
using Prime31;

/// <summary>
/// Keeps the race HUD, so screens can hide and show it, the popup background and the social manager.
/// </summary>
public class SubMenusManager : SingeltonBase<SubMenusManager>
{
	public GameObject background;
	public SocialManager socialManager;

	public GameObject hud { get; private set; }

	public void SetHud (GameObject hud)
	{
		this.hud = hud;
	}

	// The HUD may already be gone when a popup closes, so each call checks it.
	public void DisableHud ()
	{
		if (hud) {
			hud.SetActive (false);
		}
	}

	public void EnableHud ()
	{
		if (hud) {
			hud.SetActive (true);
		}
	}

	public void DestroyHud ()
	{
		Destroy (hud);
	}

	public void EnableBackground ()
	{
		background.SetActive (true);
	}

	public void SetSocialManager (SocialManager socialManager)
	{
		this.socialManager = socialManager;
	}
}
