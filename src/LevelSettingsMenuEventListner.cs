/*
 * Settings menu showing the coin total, the sound toggle and the choice of steering control. The
 * control mode is stored in UserPrefs.accelerometerFactor (0 steering wheel, 1 tilt, 2 touch
 * buttons). Each change button writes that value, and InitializeControls then redraws the three
 * icons so only the chosen one uses its selected sprite. Update repeats that redraw, and the coin
 * label, every frame.
 */
using UnityEngine;

public class LevelSettingsMenuEventListner : MonoBehaviour {
	public UILabel coinsLabel;
	
	public GameObject soundBtn;
	
	public GameObject touchControl;
	
	public GameObject steerControl;
	
	public GameObject tiltControl;
		
	
	// Use this for initialization
	void Start () {
		// Start draws the sound icon once; after that, ToggleSound keeps it in step.
		SetSoundButtonState();
		InitializeControls();
		
	}
	
	void OnDestroy()
	{
		
		if(GameManager.Instance.GetCurrentGameState() == GameManager.GameState.MAINMENU)
		{
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Polling every frame keeps the coins and icons current after any change to UserPrefs made
		// while the menu is open.
		coinsLabel.text = UserPrefs.totalCoins.ToString();
		InitializeControls();
	}
	
	// show shop menu
	public void ShowShopMenu()
	{
		// send event to GA                                
		GAManager.Instance.LogDesignEvent("MainMenu:Shop");
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
	}
	// back to main menu
	public void HideMenu()
	{
		// The whole menu root is destroyed before unused assets are freed and the main menu state
		// is entered.
		Destroy(transform.root.gameObject);
		Resources.UnloadUnusedAssets();
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
	}
	
	public void ChangeControlToSteer()
	{
		UserPrefs.accelerometerFactor = 0;
		InitializeControls();
	}
	
	public void ChangeControlToTilt()
	{
		UserPrefs.accelerometerFactor = 1;
		InitializeControls();
	}
	
	public void ChangeControlToTouch()
	{
		UserPrefs.accelerometerFactor = 2;
		InitializeControls();
	}
	
	
	
	
	//toggle MusicAndSound
	public void ToggleSound()
	{
		
		// music enabled
		if(UserPrefs.isSound)
				{
					// mute all sound
				GameManager.Instance.ChangeState(GameManager.SoundState.MUTESOUND);
				soundBtn.GetComponent<UIPlaySound>().enabled = true;
				UserPrefs.isSound = false;
				soundBtn.GetComponentInChildren<UISprite>().spriteName = "sound-off";
				
				}
		// music is disabled
		else
				{
					// unmute game sound
					GameManager.Instance.ChangeState(GameManager.SoundState.UNMUTESOUND);
				UserPrefs.isSound = true;
				soundBtn.GetComponent<UIPlaySound>().enabled = false;
				soundBtn.GetComponentInChildren<UISprite>().spriteName = "sound-on";
				
				}
		// The flipped setting is saved at once, so it survives a restart.
		UserPrefs.Save();	

	}
	
	// set button label state
	void SetSoundButtonState()
	{
		// sound is enabled
		if(UserPrefs.isSound)
		{
			
			soundBtn.GetComponentInChildren<UISprite>().spriteName = "sound-on";
						
		}
		// sound is disabled
		else
		{			
			soundBtn.GetComponentInChildren<UISprite>().spriteName = "sound-off";
		}
	}
	public void InitializeControls()
	{
		// A value other than 0, 1 or 2 leaves all three icons as they were.
		if(UserPrefs.accelerometerFactor == 0)
		{
			steerControl.GetComponentInChildren<UISprite>().spriteName = "steering-select";
			tiltControl.GetComponentInChildren<UISprite>().spriteName = "tilt";
			touchControl.GetComponentInChildren<UISprite>().spriteName = "left-right-control";
		}
		else if(UserPrefs.accelerometerFactor == 1)
		{
			tiltControl.GetComponentInChildren<UISprite>().spriteName = "tilt-select";
			touchControl.GetComponentInChildren<UISprite>().spriteName = "left-right-control";
			steerControl.GetComponentInChildren<UISprite>().spriteName = "steering";
		}
		else if(UserPrefs.accelerometerFactor == 2)
		{  
			touchControl.GetComponentInChildren<UISprite>().spriteName = "touch-select";
			steerControl.GetComponentInChildren<UISprite>().spriteName = "steering";
			tiltControl.GetComponentInChildren<UISprite>().spriteName = "tilt";
		}
		
	}
}
