/*
 * Holds the level-selection screen: pages of 8 level buttons, the coin count, and the shop and
 * unlock-all buttons. RefreshStatus opens the page holding the highest unlocked level and scrolls
 * the drag panel toward the current level. LeftPanel and RightPanel wrap around the pages and
 * slide the new one in with iTween. Update redraws the coin total every frame.
 */
using UnityEngine;

public class LevelSelectionMenuManager : MonoBehaviour {

	public GameObject[] panels;
	public UILabel coinsLabel;
	public GameObject unlockAllBtn;
	public GameObject boosterPanel;
	private int currentPanel;
	private int levelsPerPanel = 8;
	public UIScrollView dragPanel;
	void Start () {
		RefreshStatus();
	}
	
	public void RefreshStatus(){
		// The unlock-all button hides once the unlocked count reaches 24.
		if (UserPrefs.unlockLevelsArrays [0] == 24)
		{
			unlockAllBtn.SetActive(false);
		}
		// Example: 9 unlocked gives (9-1)/8 = 1, the second page. 8 unlocked gives page 0.
		currentPanel = (UserPrefs.unlockLevelsArrays[0]-1)/levelsPerPanel;
		for(int i = 0 ; i < panels.Length; i++){

			if(i == currentPanel){
				panels[i].SetActive(true);
			}else {
				panels[i].SetActive(false);
			}
		}


		// Scrolls 210 units per level. Level 10 moves by -1680 and level 16 moves by -2100, while
		// levels 1 to 4 do not scroll.
		if (UserPrefs.currentLevel > 4 && UserPrefs.currentLevel < 16) {
			dragPanel.MoveRelative(new Vector3(-(UserPrefs.currentLevel - 2) * 210,0,0));
		}else if(UserPrefs.currentLevel >= 16){
			dragPanel.MoveRelative(new Vector3(-(UserPrefs.currentLevel - 6) * 210,0,0));
		}
	}
	
	void Update () {
		coinsLabel.text = UserPrefs.totalCoins.ToString();
	}
	
	public void Back()
	{
		MenuManager.Instance.SwitchPreviousMenu();
	}
	
	public void Shop(){
		Resources.UnloadUnusedAssets();

		GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
	}
	
	public void UnlockAllLevels(){
        GameManager.Instance.ChangeState(GameManager.GameState.UNLOCKALLLEVELS);
    }
	
	public void LeftPanel ()
	{
		panels [currentPanel].SetActive (false);
		// Moving left from the first page wraps to the last one, and RightPanel wraps the other
		// way.
		currentPanel = currentPanel == 0 ? panels.Length - 1 : currentPanel - 1;
		panels [currentPanel].SetActive (true);
		panels[currentPanel].transform.localPosition = new Vector3(0,0,0);
		// MoveFrom starts the page at x = -700 and eases it to the 0 just set, over 1.3 s.
		iTween.MoveFrom(panels[currentPanel],iTween.Hash("x",-700,"time",1.3f,"isLocal",true,"easeType",iTween.EaseType.easeOutCubic));
		
	}
	
	public void RightPanel ()
	{
		panels [currentPanel].SetActive (false);
		currentPanel = currentPanel == panels.Length - 1 ? 0 : currentPanel + 1;
		panels [currentPanel].SetActive (true);
		
		panels[currentPanel].transform.localPosition = new Vector3(0,0,0);
		iTween.MoveFrom(panels[currentPanel],iTween.Hash("x",700,"time",1.3f,"isLocal",true,"easeType",iTween.EaseType.easeOutCubic));
	}
	
	public void ShowShopMenu ()
	{
        GAManager.Instance.LogDesignEvent("LevelSelection:Shop");
		GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
	}
	
}
