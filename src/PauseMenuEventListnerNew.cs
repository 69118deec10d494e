/*
 * Newer pause menu that adds a sound toggle, a choice of steering, tilt or touch controls, and a
 * preview of the next vehicle to unlock. Unlike PauseMenuEventListner, it mutes by setting
 * AudioListener.volume to 0 and never changes isSound on open. Each exit button sets the volume
 * back to 1 only when isSound is on. Control buttons write accelerometerFactor (0 steer, 1 tilt, 2
 * touch) and redraw all three control icons through InitializeControls.
 */
using System;
using UnityEngine;


public class PauseMenuEventListnerNew : MonoBehaviour
{

	#region PauseMenuNewMembers
	public UILabel coinsLabel;
	public GameObject soundBtn;
	public GameObject touchControl;
	public GameObject steerControl;
	public GameObject tiltControl;
	public UISprite vehicleSprite;
	public UILabel lockedLbl;
	public UILabel toUnlock;
	public UISprite coinsSprite;
	public UISprite lockSprite;
	/// <summary>
	/// Sprite names indexed by vehicle position. The lookups assume vehicleUnlockArray has at most
	/// five entries.
	/// </summary>
	private string[] vehicleSpritesNames = {"01","02","03","04","05"};
	#endregion


	// Use this for initialization
	void Start () {
		SubMenusManager.Instance.DisableHud ();
		AudioListener.volume = 0;
		SetSoundButtonState ();
		InitializeControls ();
		// Finds the first locked vehicle. lockedVehicle stays 0 when every vehicle is unlocked, and
		// the else branch treats that as nothing left to unlock.
		int lockedVehicle = 0;
		// If vehicles 0 and 1 are unlocked and 2 is locked, lockedVehicle becomes 2 and sprite
		// "03" is shown.
		for (int i=0; i<UserPrefs.vehicleUnlockArray.Length; i++) {
			if (!UserPrefs.vehicleUnlockArray [i]) {
					lockedVehicle = i;
					break;
			}
		}
		if( lockedVehicle != 0 )
		{
			vehicleSprite.spriteName = vehicleSpritesNames[lockedVehicle];
		}else {

			// Integer Random.Range excludes its upper bound, so any of the five sprites at indexes
			// 0 to 4 can be picked. The lock, label and coin widgets are hidden.
			vehicleSprite.spriteName = vehicleSpritesNames[UnityEngine.Random.Range(0,5)];
			lockedLbl.enabled = false;
			toUnlock.enabled = false;
			coinsLabel.enabled = false;
			coinsSprite.enabled = false;
			lockSprite.enabled = false;
		}
		SetSoundButtonState ();
	}

	/// <summary>
	/// Picks the sound button sprite from the saved isSound flag.
	/// </summary>
	void SetSoundButtonState(){

		if (UserPrefs.isSound) {
			soundBtn.GetComponentInChildren<UISprite>().spriteName = "sound-on";
		} else {
			soundBtn.GetComponentInChildren<UISprite>().spriteName = "sound-off";
		}
	}

	private void OnDestroy() {
		SubMenusManager.Instance.EnableHud();
	}
	
	// Update is called once per frame
	void Update (){
	}


	public void onClickRestart() {
		new SmoothFollow ().SetHeightandDistance ();
		UserPrefs.isCheckpointCollected = false;
		GameManager.Instance.ChangeState (GameManager.GameState.SHOWAD);
		UserPrefs.Save ();
		Time.timeScale = 1f;
		Resources.UnloadUnusedAssets ();

		// Destroys the HUD found by its tag, not through SubMenusManager.
		Destroy(GameObject.FindGameObjectWithTag("Hud"));

		Resources.UnloadUnusedAssets ();
		GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
		// Volume returns to 1 only if the player's sound setting is on. Otherwise it stays at the
		// 0 set in Start.
		if( UserPrefs.isSound ){
			AudioListener.volume = 1;
		}
		Application.LoadLevel (Application.loadedLevel);
	}

	public void onClickResume()
	{
		UserPrefs.Save ();
		Time.timeScale = 1f;
		if( UserPrefs.isSound ){
			AudioListener.volume = 1;
		}
		// Goes back to the state from before the pause, with a click sound.
		GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND,GameManager.Instance.GetPreviousGameState());
	}
	
	public void onClickExit()
	{
		GameManager.Instance.ChangeState (GameManager.GameState.SHOWAD);
		UserPrefs.Save ();
		Time.timeScale = 1f;
		SoundManager.Instance.vehicleEngineSoundSource.volume = 0;
		Resources.UnloadUnusedAssets ();
		GameManager.Instance.ChangeState (GameManager.GameState.GAMEPLAYEXIT);
		GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.VEHICLESELECTIONMENU);
		if( UserPrefs.isSound ){
			AudioListener.volume = 1;
		}
		// Loads the menus scene by name once the states are set.
		Application.LoadLevel ("MenusScene");
	}
	//--------------------------------------------------------------



	public void InitializeControls(){
		
		// An accelerometerFactor other than 0, 1 or 2 leaves all three icons unchanged.
		if (UserPrefs.accelerometerFactor == 0) { //steering is selected
			steerControl.GetComponentInChildren<UISprite>().spriteName = "steering-active";
			tiltControl.GetComponentInChildren<UISprite>().spriteName = "tilt-deactive";
			touchControl.GetComponentInChildren<UISprite>().spriteName = "touch-deactive";
		} else if (UserPrefs.accelerometerFactor==1) { //tilt is selected
			tiltControl.GetComponentInChildren<UISprite>().spriteName = "tilt-active";
			touchControl.GetComponentInChildren<UISprite>().spriteName = "touch-deactive";
			steerControl.GetComponentInChildren<UISprite>().spriteName = "steering-deactivr";
		}else if (UserPrefs.accelerometerFactor==2) {//touch is selected
			touchControl.GetComponentInChildren<UISprite>().spriteName = "touch-active";
			steerControl.GetComponentInChildren<UISprite>().spriteName = "steering-deactivr";
			tiltControl.GetComponentInChildren<UISprite>().spriteName = "tilt-deactive";
		}
	}
	
	/// <summary>
	/// accelerometerFactor is not saved here. The resume, restart and exit handlers call
	/// UserPrefs.Save.
	/// </summary>
	public void ChangeControlToSteer(){
		UserPrefs.accelerometerFactor = 0;
		InitializeControls ();
	}
	
	public void ChangeControlToTilt(){
		
		UserPrefs.accelerometerFactor = 1;
		InitializeControls ();
	}
	
	public void ChangeControlToTouch(){
		
		UserPrefs.accelerometerFactor = 2;
		InitializeControls ();
	}
	
	/// <summary>
	/// Flips the saved setting, the live listener volume, the icon and the GameManager sound state
	/// together, then saves at once.
	/// </summary>
	public void ToggleSound(){
		if (UserPrefs.isSound) {
			UserPrefs.isSound = false;
			AudioListener.volume = 0;
			soundBtn.GetComponentInChildren<UISprite>().spriteName = "sound-off";
			GameManager.Instance.ChangeState (GameManager.SoundState.MUTESOUND);
		} else {
			UserPrefs.isSound = true;
			AudioListener.volume = 1;
			soundBtn.GetComponentInChildren<UISprite>().spriteName = "sound-on";
			GameManager.Instance.ChangeState (GameManager.SoundState.UNMUTESOUND);
		}
		UserPrefs.Save();
	}

}
