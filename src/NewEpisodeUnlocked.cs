/*
 * Popup for a newly opened episode. Start blanks the episode label for episodes 2 and 3. OK finds
 * the carousel menu by its tag and, when currentFontEpisode is 1, unlocks episode 3; when it is 2,
 * it unlocks episode 2. In both cases it then refreshes the overlay, while 0 does nothing.
 */
using UnityEngine;

public class NewEpisodeUnlocked : MonoBehaviour {

	public	UILabel	lblEpisodeName;
	// Use this for initialization
	void Start () 
	{
		if(UserPrefs.unlockedEpisodeNumber == 2)
		{
			lblEpisodeName.text = string.Empty;
		}
		else if(UserPrefs.unlockedEpisodeNumber == 3)
		{
			lblEpisodeName.text = string.Empty;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public	void	LevelUnlockedOk()
	{
		if(UserPrefs.currentFontEpisode == 0)
		{
		}
		else if(UserPrefs.currentFontEpisode == 1)
		{
			GameObject.FindGameObjectWithTag("CarouselMenu").GetComponent<CarouselEventListenerNew>().UnlockEpisdoe(3);
			GameObject.FindGameObjectWithTag("CarouselMenu").GetComponent<CarouselEventListenerNew>().updateOverlay();
		}
		else if(UserPrefs.currentFontEpisode == 2)
		{
			GameObject.FindGameObjectWithTag("CarouselMenu").GetComponent<CarouselEventListenerNew>().UnlockEpisdoe(2);
			GameObject.FindGameObjectWithTag("CarouselMenu").GetComponent<CarouselEventListenerNew>().updateOverlay();
		}
	}
}
