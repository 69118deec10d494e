using UnityEngine;

/// <summary>
/// The episodes carousel: a lock over each episode not yet unlocked.
/// </summary>
public class CarouselEventListenerNew : MonoBehaviour
{
	public GameObject[] episodeLocks = new GameObject[3];

	void Start ()
	{
		updateOverlay ();
	}

	public void UnlockEpisdoe (int episode)
	{
		UserPrefs.episodeUnlockArray [episode - 1] = true;
		UserPrefs.Save ();
	}

	public void updateOverlay ()
	{
		for (int i = 0; i < episodeLocks.Length; i++) {
			episodeLocks [i].SetActive (!UserPrefs.episodeUnlockArray [i]);
		}
	}
}
