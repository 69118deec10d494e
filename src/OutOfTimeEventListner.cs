/*
 * Runs the popup shown when a level's time runs out. On start it hides the map root and the HUD,
 * mutes the AudioListener, logs an analytics design event and hides the skip button on level 24.
 * OnDestroy undoes the map and volume changes. The fuel buttons pass a coin price and a number of
 * seconds to purchaseFuel. That method either spends the coins, adds the time and resumes
 * gameplay, or opens an error popup. Home, restart and skip leave through GameManager state
 * changes, each setting SHOWAD first.
 */
using UnityEngine;

public class OutOfTimeEventListner : MonoBehaviour
{
	/// <summary>
	/// Root object of the scene holding the MapHandler. OnDestroy relies on Start having set it.
	/// </summary>
	GameObject map;
	public GameObject skipBtn;

	private void OnDestroy() {
		this.map.SetActive (true);
		AudioListener.volume = 1;
	}

	void Start () {
		this.map = FindObjectOfType<MapHandler>().transform.root.gameObject;
		this.map.SetActive (false);
		SubMenusManager.Instance.DisableHud ();
		GAManager.Instance.LogDesignEvent ("levelOutOfFuel:Level" + UserPrefs.currentLevel);
		// The last level has no next level to skip to, so its skip button is hidden.
		if ((UserPrefs.currentLevel + 1) > 24) {
			NGUITools.SetActive(this.skipBtn, false);
		}
		SubMenusManager.Instance.EnableBackground();
		AudioListener.volume = 0;
	}

	public void btnFuel25Clicked() {
		// Episode and level are 1-based, hence the -1. For a 120-second level this button buys 60
		// seconds for 2000 coins.
		float fuel = Constants.timePerLevel[UserPrefs.currentEpisode-1, UserPrefs.currentLevel - 1];
		this.purchaseFuel (2000, fuel / 2f);
		// Turns sound back on only if the pause menu switched it off and marked that with
		// isAudioDisabled. A player who had sound off keeps it off.
		if( UserPrefs.isAudioDisabled ){
			UserPrefs.isSound = true;
			UserPrefs.isAudioDisabled = false;
		}
	}
	
	public void btnFuel50Clicked() {
		float fuel = Constants.timePerLevel[UserPrefs.currentEpisode-1, UserPrefs.currentLevel - 1];
		// Buys a full level's time limit for 3000 coins.
		this.purchaseFuel (3000, fuel);
		if( UserPrefs.isAudioDisabled ){
			UserPrefs.isSound = true;
			UserPrefs.isAudioDisabled = false;
		}
	}
	
	public void btnFuel75Clicked() {
		// Buys a fixed 90 seconds for 500 coins, whatever the level.
		this.purchaseFuel (500, 90f);
		if( UserPrefs.isAudioDisabled ){
			UserPrefs.isSound = true;
			UserPrefs.isAudioDisabled = false;
		}
	}
	
	public void btnHomeClicked() {
		GameManager.Instance.ChangeState (GameManager.GameState.SHOWAD);
		UserPrefs.Save ();
		// Time scale goes back to 1 before leaving, so the next state does not run frozen or
		// slowed.
		Time.timeScale = 1f;
		Resources.UnloadUnusedAssets ();
		GameManager.Instance.ChangeState (GameManager.GameState.GAMEPLAYEXIT);
		// Gameplay is ended first, then the vehicle selection menu opens with a click sound.
		GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.VEHICLESELECTIONMENU);
		if( UserPrefs.isAudioDisabled ){
			UserPrefs.isSound = true;
			UserPrefs.isAudioDisabled = false;
		}
	}
	
	public void btnRestartClicked() {
		GameManager.Instance.ChangeState (GameManager.GameState.SHOWAD);
		UserPrefs.Save ();
		Time.timeScale = 1f;
		SubMenusManager.Instance.DestroyHud ();
		Resources.UnloadUnusedAssets ();
		GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
		if( UserPrefs.isAudioDisabled ){
			UserPrefs.isSound = true;
			UserPrefs.isAudioDisabled = false;
		}
		// Reloads the current scene after the HUD is destroyed and the state is set to GAMEPLAY.
		Application.LoadLevel (Application.loadedLevel);
	}

	public void btnSkipClicked() {
		GameManager.Instance.ChangeState (GameManager.GameState.SHOWAD);
		// Removes this popup by its tag before entering LEVELSKIP.
		Destroy(GameObject.FindGameObjectWithTag("LevelOutOfFuel"));
		GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.LEVELSKIP);
	}

	public void purchaseFuel(int price,float fuel){

		// A balance exactly equal to the price is enough.
		if (UserPrefs.totalCoins >= price) {
			// The spend is logged to analytics before the coins are subtracted.
			GAManager.Instance.LogResourceEvent(true, Constants.CURRENCY_TYPE_COIN, price, "CoinCollectible", "Level" + UserPrefs.currentLevel);
			GameManager.Instance.SubtractCoins (price);
			GameManager.Instance.AddTime(fuel);
			UserPrefs.Save();
			Resources.UnloadUnusedAssets();
			GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.GAMEPLAY);
			Destroy(GameObject.FindGameObjectWithTag("LevelOutOfFuel"));
			SubMenusManager.Instance.EnableHud();
		}
		else
		{
			// On a shortfall this popup stays open and an error popup is added over it. Its
			// controller is looked up right after instantiation to set the message.
			Instantiate(Resources.Load("MenusNew/SubMenusNew/ErrorMsgPopup"));
			FindObjectOfType<ErrorMsgController>().msg = "You do not have enough coins!";
		}
	}
}
