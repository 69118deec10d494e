/*
 * Pause menu that hides the HUD on open. If sound was on, it turns isSound off and sets
 * isAudioDisabled to record that it did so. OnDestroy and every button restore sound only when
 * that flag is set. Restart reloads the current scene behind a loading overlay, resume returns to
 * the state before the pause, and exit ends gameplay and goes to vehicle selection.
 */
using UnityEngine;

public class PauseMenuEventListner : MonoBehaviour
{
	// Use this for initialization
	void Start () {
		SubMenusManager.Instance.DisableHud ();
		if (UserPrefs.isSound) {
			UserPrefs.isSound = false;
			UserPrefs.isAudioDisabled = true;
		}
	}

	private void OnDestroy() {
		SubMenusManager.Instance.EnableHud();
		if( UserPrefs.isAudioDisabled ){
			UserPrefs.isSound = true;
			UserPrefs.isAudioDisabled = false;
		}
	}
	
	// Update is called once per frame
	void Update (){
	}


	public void onClickRestart() {
		// Calls SetHeightandDistance on a SmoothFollow created with new, not one taken from the
		// scene.
		new SmoothFollow ().SetHeightandDistance ();
		UserPrefs.isCheckpointCollected = false;
		GameManager.Instance.ChangeState (GameManager.GameState.SHOWAD);
		UserPrefs.Save ();
		Time.timeScale = 1f;
		Resources.UnloadUnusedAssets ();
		SubMenusManager.Instance.DestroyHud ();
		Resources.UnloadUnusedAssets ();
		GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
		if( UserPrefs.isAudioDisabled ){
			UserPrefs.isSound = true;
			UserPrefs.isAudioDisabled = false;
		}
		// The loading overlay is created from Resources just before the scene reload.
		Instantiate(Resources.Load("MenusNew/FakeLoading"));
		Application.LoadLevel (Application.loadedLevel);
	}

	public void onClickResume()
	{
		UserPrefs.Save ();
		Time.timeScale = 1f;
		// Returns to whichever state GameManager reports as previous, that is, the one before the
		// pause.
		GameManager.Instance.ChangeState (GameManager.Instance.GetPreviousGameState());
		if( UserPrefs.isAudioDisabled ){
			UserPrefs.isSound = true;
			UserPrefs.isAudioDisabled = false;
		}
	}
	
	public void onClickExit()
	{
		Time.timeScale = 1f;
		// Silences the engine audio source directly, besides the state changes that follow.
		SoundManager.Instance.vehicleEngineSoundSource.volume = 0;
		GameManager.Instance.ChangeState (GameManager.GameState.SHOWAD);
		UserPrefs.Save ();
		Time.timeScale = 1f;
		Resources.UnloadUnusedAssets ();
		GameManager.Instance.ChangeState (GameManager.GameState.GAMEPLAYEXIT);
		GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.VEHICLESELECTIONMENU);
		if( UserPrefs.isAudioDisabled ){
			UserPrefs.isSound = true;
			UserPrefs.isAudioDisabled = false;
		}
	}
}
