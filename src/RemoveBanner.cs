using UnityEngine;

/// <summary>
/// Hides the ad message when the player has paid to ignore ads.
/// </summary>
public class RemoveBanner : MonoBehaviour {
	
	public GameObject	addMessage;
	// Use this for initialization
	void Start ()
	{	
		if(UserPrefs.isIgnoreAds)
		{
			addMessage.SetActive(false);
		}
	}
		
	// Update is called once per frame
	void Update () {
	
	}
}
