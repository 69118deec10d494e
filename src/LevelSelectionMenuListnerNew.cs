/*
 * Drives each level button. Its GameObject name is parsed as its 1-based level number, which
 * indexes the stars and unlock data. Start sets the three star sprites from stored stars, and
 * Update calls RefreshStatus each frame to hide the lock and move the selection mark. OnClick,
 * NGUI's click message, handles three cases: an unlocked level is selected and the booster panel
 * slides in, the next locked level offers an unlock, and any later level shows an error popup.
 */
using UnityEngine;

public class LevelSelectionMenuListnerNew : MonoBehaviour {

	public GameObject lockedSprite;
	public GameObject SelectedSprite;
	public GameObject[] Stars = new GameObject[3];
	
	public static int CurrentLevelClicked;
	
	private LevelSelectionMenuManager levelSelectionMenu;
	/// <summary>
	/// Three, two and one stars fill that many sprites. Any other count, such as 0, leaves all
	/// three empty. The middle star uses its own sprite names.
	/// </summary>
	void Start () {
		CurrentLevelClicked = -1;
		RefreshStatus();
		if (UserPrefs.starsAgainstLevel[int.Parse(gameObject.name) - 1] == 3)
		{
			Stars[0].GetComponent<UISprite>().spriteName = "star-fill";
			Stars[1].GetComponent<UISprite>().spriteName = "star1-fill";
			Stars[2].GetComponent<UISprite>().spriteName = "star-fill";
		}
		else if (UserPrefs.starsAgainstLevel[int.Parse(gameObject.name) - 1] == 2)
		{
			Stars[0].GetComponent<UISprite>().spriteName = "star-fill";
			Stars[1].GetComponent<UISprite>().spriteName = "star1-fill";
			Stars[2].GetComponent<UISprite>().spriteName = "star-empty";
		}
		else if (UserPrefs.starsAgainstLevel[int.Parse(gameObject.name) - 1] == 1)
		{
			Stars[0].GetComponent<UISprite>().spriteName = "star-fill";
			Stars[1].GetComponent<UISprite>().spriteName = "star1-empty";
			Stars[2].GetComponent<UISprite>().spriteName = "star-empty";
		}
		else 
		{
			Stars[0].GetComponent<UISprite>().spriteName = "star-empty";
			Stars[1].GetComponent<UISprite>().spriteName = "star1-empty";
			Stars[2].GetComponent<UISprite>().spriteName = "star-empty";
		}
		if (UserPrefs.currentLevel == int.Parse(gameObject.name))
		{
			SelectedSprite.SetActive(true);
		}
		else
		{
			SelectedSprite.SetActive(false);
		}
	}
	/// <summary>
	/// unlockLevelsArrays[0] is compared as the count of unlocked levels: with 5, buttons 1 to 5
	/// (indexes 0 to 4) lose their lock. The lock sprite is only ever hidden here, never shown.
	/// </summary>
	public void RefreshStatus(){
		if((int.Parse(gameObject.name)-1 < UserPrefs.unlockLevelsArrays[0] )&& lockedSprite != null)
		{
			lockedSprite.SetActive(false);

		}

		if(int.Parse(gameObject.name)-1== UserPrefs.currentLevel -1)
		{
			SelectedSprite.SetActive(true);
		}
		else
		{
			SelectedSprite.SetActive(false);
		}
	}
	
	void Update () {
		RefreshStatus();
	}
	
	void OnClick(){
		
		levelSelectionMenu = FindObjectOfType<LevelSelectionMenuManager>();
		if(gameObject.CompareTag("btnLevel")){
			CurrentLevelClicked =	int.Parse(gameObject.name);
			// A level is playable when its number is at or below the unlocked count. With 5
			// unlocked, clicking 6 offers the unlock and clicking 8 shows the error.
			if(UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode-1] >= CurrentLevelClicked){
				// The episode is always set to 1 when a level is picked.
				UserPrefs.currentEpisode = 1;
				UserPrefs.currentLevel = int.Parse(gameObject.name); //Current Level
				UserPrefs.Save();
                GAManager.Instance.LogDesignEvent("LevelSelectionMenu:Level"+UserPrefs.currentLevel+":Selected");
                levelSelectionMenu.boosterPanel.GetComponent<BoosterController>().transform.GetComponent<BoxCollider>().enabled = true;

                levelSelectionMenu.boosterPanel.GetComponent<BoosterController>()._controller.SetBool("MoveLeft", true);
				levelSelectionMenu.boosterPanel.GetComponent<BoosterController>()._controller.SetBool("MoveRight", false);

			}else if(CurrentLevelClicked == UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode-1] + 1){
                GameManager.Instance.ChangeState(GameManager.GameState.LOCKEDLEVELUNLOCK);
            }
            else{
				Instantiate(Resources.Load("MenusNew/SubMenusNew/ErrorMsgPopup"));
				FindObjectOfType<ErrorMsgController>().msg = "Unlock previous levels first!";
			}
			
		}
	}
}
