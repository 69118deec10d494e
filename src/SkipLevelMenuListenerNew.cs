/*
 * Level-skip offer at a fixed price of 500 coins. Skip spends the coins and advances the episode's
 * unlocked level. No swaps this popup back for the out-of-time popup. A short balance shows an
 * error popup over that same out-of-time popup. Popups are found and destroyed by tag, so only one
 * of each should be in the scene.
 */
using UnityEngine;

public class SkipLevelMenuListenerNew : MonoBehaviour
{
	public UILabel coinslbl;
	
	// Use this for initialization
	void Start () {
		SubMenusManager.Instance.DisableHud();
		// Shows the price. It must match the 500 checked in onClickSkip and charged in SkipLevel.
		this.coinslbl.text = 500.ToString();
	}

	private void OnDestroy() {

	}

	void Update (){
	}

	#region Adding the code for the new ui
	public void onClickNo(){
		Destroy(GameObject.FindGameObjectWithTag("LevelSkip"));
		Instantiate(Resources.Load("MenusNew/SubMenusNew/LevelOutOfTime"));
	}
	public void onClickSkip(){
		if (UserPrefs.totalCoins >= 500) {
			this.SkipLevel ();
		} else {
			Instantiate(Resources.Load("MenusNew/SubMenusNew/ErrorMsgPopup"));
			FindObjectOfType<ErrorMsgController>().msg = "You do not have enough coins!";
			Destroy(GameObject.FindGameObjectWithTag("LevelSkip"));
			// The out-of-time popup waits under the error, as after onClickNo.
			Instantiate(Resources.Load("MenusNew/SubMenusNew/LevelOutOfTime"));
		}
	}

	private void SkipLevel() {
		GameManager.Instance.SubtractCoins (500);
		// unlockLevelsArrays is indexed by 1-based episode and capped at 24. With 24 already
		// unlocked, the +1 gives 25 and is clamped back to 24.
		UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode-1] += 1;
		if (UserPrefs.unlockLevelsArrays [UserPrefs.currentEpisode-1] > 24) {
			UserPrefs.unlockLevelsArrays [UserPrefs.currentEpisode-1] = 24;
		}
		// The current level becomes the newly unlocked one, not currentLevel + 1. Skipping level 3
		// while levels up to 7 are unlocked moves to 8.
		UserPrefs.currentLevel =UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode-1];
		UserPrefs.Save ();
		Resources.UnloadUnusedAssets ();
		GameManager.Instance.ChangeState (GameManager.GameState.GAMEPLAYEXIT);
		GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELSELECTIONMENU);
		// Restores sound only if the pause menu had switched it off.
		if( UserPrefs.isAudioDisabled ){
			UserPrefs.isSound = true;
			UserPrefs.isAudioDisabled = false;
		}
	}
	
	private void NextLevel() {
		// One more level is unlocked only when the current level is the highest unlocked, so
		// replaying an older level unlocks nothing.
		if (UserPrefs.unlockLevelsArrays [UserPrefs.currentEpisode - 1] == UserPrefs.currentLevel) {
			UserPrefs.unlockLevelsArrays [UserPrefs.currentEpisode - 1] += 1;
		}
		if ((UserPrefs.currentLevel + 1) > 24) {
			// currentEpisode is 1-based, so episodeUnlockArray[currentEpisode] is the following
			// episode. The branch runs only if such an episode exists.
			if (UserPrefs.currentEpisode < UserPrefs.unlockLevelsArrays.Length) {
				GameManager.Instance.ChangeState (GameManager.GameState.GAMEPLAYEXIT);
				GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.EPISODEUNLOCK);
				UserPrefs.episodeUnlockArray [UserPrefs.currentEpisode] = true;
				UserPrefs.Save ();
			} else {
				GameManager.Instance.ChangeState (GameManager.GameState.GAMEPLAYEXIT);
				GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
				Application.LoadLevel ("MenusScene");
			}
		} else {
			UserPrefs.currentLevel += 1;
			UserPrefs.adCounter += 1;
			// Goes back to the menus scene when a vehicle menu is present. Otherwise it reloads
			// gameplay in place.
			if (MenuManager.Instance.isVehicleMenuPresent ) {
				GameManager.Instance.ChangeState (GameManager.GameState.GAMEPLAYEXIT);
				GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.VEHICLESELECTIONMENU);
				Application.LoadLevel ("MenusScene");
			}
			else
			{
				Destroy(GameObject.FindGameObjectWithTag("LevelSkip"));
				Destroy(GameObject.FindGameObjectWithTag("Hud"));
				Resources.UnloadUnusedAssets ();
				GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.GAMEPLAY);
				StartCoroutine(MenuManager.Instance.LoadScene(0f));
			}
		}
	}
	#endregion
}
