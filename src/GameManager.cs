/*
 * Holds the current and previous game state and, on each change, opens that state's screen. The
 * three top menus go through MenuManager, but only while the menus scene is loaded; the loading
 * screen, the interstitial ad and the exit to the menus scene each have their own handling; every
 * other state loads a popup prefab from Resources. Start loads the saved prefs and vehicle
 * upgrades before entering MAINMENU, and OnLevelWasLoaded moves to GAMEPLAY once scene 1 is in.
 * The coin balance changes here are saved at once, and store purchases are credited as coins, a
 * full level unlock or ads removal.
 */
using UnityEngine;

/// <summary>
/// Keeps the game state and opens the screen of each state: the top menus through MenuManager,
/// the popups from their prefabs. Also holds the coins and the purchases.
/// </summary>
public class GameManager : SingeltonBase<GameManager>
{
	/// <summary>
	/// OnLevelWasLoaded tests currentState &lt;= VEHICLESELECTIONMENU, so the three top menu states
	/// must stay first in this enum, ahead of every other state.
	/// </summary>
	public enum GameState
	{
		MAINMENU,
		LEVELSELECTIONMENU,
		VEHICLESELECTIONMENU,
		GAMEPLAY,
		GAMEPLAYEXIT,
		LOADING,
		SHOWAD,
		PAUSED,
		TIMEOVER,
		LEVELSKIP,
		CRASHED,
		LEVELCOMPLETE,
		RATEUS,
		TWEETDAILOG,
		LEVELSETTINGS,
		STORE,
		EPISODEUNLOCK,
		LOCKEDLEVELUNLOCK,
		UNLOCKALLLEVELS,
		VEHICLEUNLOCK,
		CONFIRMENGINEUPGRADE,
		CONFIRMSTEERINGUPGRADE,
		CONFIRMBRAKESUPGRADE,
		CONFIRMNOSUPGRADE,
		CONFIRMHEALTHUPGRADE,
		CONFIRMCOLORUPGRADE,
		CONFIRMWHEELUPGRADE,
		OUTOFCOINSHANDLINGUPGRADE,
		OUTOFCOINSWHEELUPGRADE
	}

	public enum SoundState
	{
		BUTTONCLICKSOUND,
		LEVELSUCCESSSOUND,
		LEVELFAILSOUND,
		MUTESOUND,
		UNMUTESOUND
	}

	GameState currentState;
	GameState previousState;
	/// <summary>
	/// The one popup open at a time. Every path that opens a new one calls ClosePopup first, so
	/// popups never stack.
	/// </summary>
	GameObject popup;

	void Start ()
	{
		UserPrefs.Load ();
		SaveandLoad.Load ();
		ChangeState (GameState.MAINMENU);
	}

	// A top menu entered while leaving the race opens once the menus scene is in.
	void OnLevelWasLoaded (int level)
	{
		if (level == 1) {
			ChangeState (GameState.GAMEPLAY);
		} else if (currentState <= GameState.VEHICLESELECTIONMENU) {
			// ChangeState shows a menu only while loadedLevel is 0, so a menu state set while
			// leaving the race is shown here. For example, with LEVELSELECTIONMENU current when
			// level 0 loads, LevelSelectionMenu is instantiated.
			MenuManager.Instance.ShowMenu (currentState);
		}
	}

	public void ChangeState (SoundState sound, GameState state)
	{
		// The sound plays before the state change, so it still plays even when the new state
		// destroys or loads objects.
		ChangeState (sound);
		ChangeState (state);
	}

	public void ChangeState (SoundState sound)
	{
		SoundManager.Instance.PlaySound (sound);
	}

	public void ChangeState (GameState state)
	{
		// previousState is overwritten even when the same state is entered again. Entering PAUSED
		// twice leaves PAUSED as the previous state.
		previousState = currentState;
		currentState = state;
		Debug.Log ("GameState: " + state);
		switch (state) {
		case GameState.MAINMENU:
		case GameState.LEVELSELECTIONMENU:
		case GameState.VEHICLESELECTIONMENU:
			ClosePopup ();
			if (Application.loadedLevel == 0) {
				MenuManager.Instance.ShowMenu (state);
			}
			break;
		case GameState.GAMEPLAY:
			ClosePopup ();
			break;
		case GameState.LOADING:
			// Over what is open; the scene load clears both.
			Instantiate (Resources.Load ("MenusNew/FakeLoading"));
			break;
		case GameState.SHOWAD:
			Interstitial.Show ();
			break;
		case GameState.GAMEPLAYEXIT:
			// Time scale is put back to 1 before leaving, so the menus scene never starts with
			// time stopped or scaled.
			Time.timeScale = 1;
			IRDSStatistics.SetCanRace (false);
			SubMenusManager.Instance.DestroyHud ();
			Application.LoadLevel ("MenusScene");
			break;
		default:
			ClosePopup ();
			// The prefab path is built from the state. For TIMEOVER it is
			// "MenusNew/SubMenusNew/LevelOutOfTime".
			popup = (GameObject)Instantiate (Resources.Load ("MenusNew/SubMenusNew/" + PopupName (state)));
			break;
		}
	}

	string PopupName (GameState state)
	{
		switch (state) {
		case GameState.PAUSED:
			return "PauseMenu";
		case GameState.TIMEOVER:
			return "LevelOutOfTime";
		case GameState.LEVELSKIP:
			return "LevelSkip";
		case GameState.CRASHED:
			return "LevelCrash";
		case GameState.LEVELCOMPLETE:
			return "LevelComplete";
		case GameState.RATEUS:
			return "RateUs";
		case GameState.TWEETDAILOG:
			return "TweetDialog";
		case GameState.LEVELSETTINGS:
			return "LevelSettings";
		case GameState.STORE:
			return "Store";
		case GameState.EPISODEUNLOCK:
			return "EpisodeUnlocked";
		case GameState.LOCKEDLEVELUNLOCK:
		// Unlocking one locked level and unlocking all levels open the same LevelBuy popup.
		case GameState.UNLOCKALLLEVELS:
			return "LevelBuy";
		default:
			// Vehicle unlock, the confirms and the out of coins states share one popup.
			return "Confirmation";
		}
	}

	void ClosePopup ()
	{
		Destroy (popup);
		// The popup background is hidden together with the popup, also when no popup was open.
		SubMenusManager.Instance.background.SetActive (false);
	}

	public GameState GetCurrentGameState ()
	{
		return currentState;
	}

	public GameState GetPreviousGameState ()
	{
		return previousState;
	}

	public void SetPreviousGameState (GameState state)
	{
		previousState = state;
	}

	public void AddCoins (int coins)
	{
		UserPrefs.totalCoins += coins;
		UserPrefs.Save ();
	}

	public void SubtractCoins (int coins)
	{
		UserPrefs.totalCoins -= coins;
		UserPrefs.Save ();
	}

	public void AddTime (float time)
	{
		// The time goes to the HUD's HUDMenuEventListner, so SubMenusManager must have been given
		// the HUD through SetHud first.
		SubMenusManager.Instance.hud.GetComponent<HUDMenuEventListner> ().AddTime (time);
	}

	public void PurchasePackage (string productId)
	{
		// Coins or unlocks are credited only when Purchase reports success.
		if (Billing.Purchase (productId)) {
			Credit (productId);
		}
	}

	public void Restore ()
	{
		// Each restored product goes through the same crediting as a new purchase.
		foreach (string productId in Billing.Restore ()) {
			Credit (productId);
		}
	}

	// Any paid purchase also takes the ads away.
	void Credit (string productId)
	{
		UserPrefs.isIgnoreAds = true;
		// The product's position in productIdentifiers picks its coin amount from the same
		// position in productIdentifiersAmount. For the third identifier that is index 2; -1 means
		// the product is not a coin pack.
		int gold = System.Array.IndexOf (LevelBuyCoinListener.productIdentifiers, productId);
		if (gold >= 0) {
			AddCoins (LevelBuyCoinListener.productIdentifiersAmount [gold]);
		} else if (productId == "com.brilaro.police.chase.adventure.sim3d.unlockalllevels") {
			// Setting 24 unlocks every level of the current episode, matching the 24 columns per
			// episode in Constants.timePerLevel. Episode 1 is stored at index 0.
			UserPrefs.unlockLevelsArrays [UserPrefs.currentEpisode - 1] = 24;
			UserPrefs.Save ();
		} else if (productId == "YOUR_UNLOCK_ALL_PRODUCT_ID") {
			FindObjectOfType<VehicleMenuManager> ().UnlockAllVehicle ();
		}
	}
}
