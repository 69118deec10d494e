/*
 * Runs the in-game driving HUD. Touch buttons set static input flags, and FixedUpdate turns those
 * flags, the steering wheel or the accelerometer into the ramped values steerPressedTime,
 * accelPressedTime and reversePressedTime. FixedUpdate also finds the player car through the main
 * camera's VehicleCamera target, fills and drains the boost gauge, and counts the level timer
 * down, switching the game to TIMEOVER at zero. Tutorial popups slow play by setting
 * Time.timeScale to 0.001. Pressing the button that a tutorial step asks for sets it back to 1 and
 * moves LevelHandler to the next step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HUDMenuEventListner : MonoBehaviour
{
	/// <summary>
	/// The input flags are static, so they keep their values across scene loads. That is why Start
	/// clears every one of them.
	/// </summary>
	public static bool isReverse;
	public static bool isAccel;
	public static bool isLeft;
	public static bool isRight;
	public static bool isBoost;
	private bool isCarStopped;
	private GameObject car;
	public GameObject joystick;
	public UISprite rpmSprite;
	public UISprite boostSprite;
	public UISprite healthSprite;
	public UISprite fuelSprite;
	public UILabel timerLabel;
	public UILabel gearLabel;
	public UILabel stuntLabel;
	public UILabel rpmLabel;
	public UILabel speedLabel;
	private GameObject player1;
	public UILabel camheightLabel;
	public UILabel camDistanceLabel;
	public GameObject respawnBtn;
	public GameObject alertSprite;
	public GameObject leftRespawnBtn;
	public GameObject tutorialPanel;
	public GameObject controlsTutorialPanel;
	public GameObject boostBtn;
	public GameObject accForward;
	public GameObject accBack;
	public GameObject brakeBtn;
	public GameObject leftBtn;
	public GameObject rightBtn;
	/// <summary>
	/// In button steering mode this ramps by factor on each physics step while a side is held, and
	/// a release sets it to 0. In wheel and tilt modes FixedUpdate overwrites it on every step.
	/// </summary>
	public static float steerPressedTime;
	/// <summary>
	/// These two grow by factor on each physics step while their button is held, and holding one
	/// resets the other to 0. When neither is held, each falls by 2.5 per step and stops once it is
	/// below -2.
	/// </summary>
	public static float accelPressedTime;
	public static float reversePressedTime;
	public static float brakePressedTime;
	public static bool isReset;
	/// <summary>
	/// Step size for every ramp in FixedUpdate. Release decay uses five times this value.
	/// </summary>
	float factor = 0.5f;
	public float time;
	float stuntTextShowTime;
	bool isStuntLabelShown;
	public static bool isTutorialShown;
	public static bool isControlsTutorialShown;
	public static bool isSpringTutorialShown;
	private int cameraPosition = 1;
	public static bool isBrakePressed = false;
	private bool isFirstTime = true;
	private DeviceOrientation orientation;
	public static bool igonreStuntText;
	public static float ignoreStuntTextTime;
	public static bool boostIndicator;
	public static bool respawnIndicator;
	bool soundChanged;
	public GameObject boostArrowIndicator;
	public GameObject respawnArrowIndicator;
	AudioSource soundManagerAudio;
	public GameObject[] objectiveSprites;
	private bool isTutorialPresent;
	private float carStoppedTime;
	public bool isInsideRedSpot;
	private VehicleControl carScript;
	private float levelTime;
	/// <summary>
	/// Resets all static input state and loads the level's time limit. It then picks the steering
	/// controls from UserPrefs.accelerometerFactor: 0 shows the wheel, 1 shows no on-screen
	/// steering (tilt), and 2 shows the left/right buttons.
	/// </summary>
	private void Start()
	{
		orientation = Input.deviceOrientation;
		isBrakePressed = false;
		isReverse = false;
		isAccel = false;
		isLeft = false;
		isRight = false;
		isBoost = false;
		isControlsTutorialShown = false;
		steerPressedTime = 0f;
		accelPressedTime = 0f;
		reversePressedTime = 0f;
		brakePressedTime = 0f;
		isReset = false;
		rpmSprite.fillAmount = 0;
		// Episode and level numbers are 1-based, hence the -1 on each index. levelTime keeps the
		// undoubled limit. With the kids booster, a 60 s limit becomes 120 s, so the fuel ratio
		// time/levelTime starts at 2 instead of 1.
		time = Constants.timePerLevel[UserPrefs.currentEpisode - 1, UserPrefs.currentLevel - 1];
		levelTime = time;
		if (Constants.isBooster_Kids) {
			time = time * 2;
		}
		timerLabel.text =  ((int)time).ToString();
		igonreStuntText = true;
		isTutorialShown = false;
		ignoreStuntTextTime = Time.time;

		isInsideRedSpot = false;
		boostIndicator = false;
		boostBtn.GetComponent<TweenScale> ().enabled = false;

		boostArrowIndicator.SetActive(false);
		soundManagerAudio = GameObject.Find ("SoundManager").GetComponent<AudioSource>();
		// The sound manager plays at half volume while this HUD exists. OnDestroy doubles it back,
		// and the accelerator adds its own cut on top of this.
		soundManagerAudio.volume /= 2;
		SubMenusManager.Instance.SetHud(this.gameObject);
		if (UserPrefs.accelerometerFactor == 0) {
			leftSteerBtn.SetActive (false);
			rightSteerBtn.SetActive (false);
			steeringWheel.gameObject.SetActive (true);
		} else if (UserPrefs.accelerometerFactor == 1) {
			leftSteerBtn.SetActive (false);
			rightSteerBtn.SetActive (false);
			steeringWheel.gameObject.SetActive (false);
		} else if (UserPrefs.accelerometerFactor == 2) {
			leftSteerBtn.SetActive (true);
			rightSteerBtn.SetActive (true);
			steeringWheel.gameObject.SetActive (false);
		}
		// Level 1 starts with every driving button hidden. ShowControlsTutorialWait then reveals
		// them one at a time as each tutorial step asks.
		if (UserPrefs.currentLevel == 1) {
			SetButtonsStatus (false);
		}
		VehicleUpgrades.Instance.ApplyVehicleUpgrades ();
		// Health starts full, so the health bar ratio in FixedUpdate starts at 1.
		UserPrefs.health = UserPrefs.PoliceCarHealth;
	}
	/// <summary>
	/// Undoes the halving done in Start. The check skips the change when the sound manager's
	/// AudioSource is already gone, for example during a scene unload.
	/// </summary>
	private void OnDestroy(){
		if (soundManagerAudio) {
			soundManagerAudio.volume *= 2;
		}
	}
	public void ShowTutorial(string tutorialText, float t,bool isStoppablePopup){
		StartCoroutine (ShowTutorialWait (tutorialText, t, isStoppablePopup));
	}
	/// <summary>
	/// Waits t seconds in scaled time, then can slow play to a thousandth of normal speed. It
	/// releases every control so no input stays held while the panel is up. isTutorialShown stops
	/// the level timer until OnClickTutorialCross closes the panel.
	/// </summary>
	public IEnumerator ShowTutorialWait(string tutorialText, float t,bool isStoppablePopup){
		yield return new WaitForSeconds (t);

		if (isStoppablePopup) {
			Time.timeScale = 0.001f;
		}

		onReleaseAccelerateBack();
		onReleaseAccelerateForward();
		onReleaseBrake();
		onReleaseTurnLeft();
		onReleaseTurnRight();
		onReleaseBoost();

		tutorialPanel.SetActive(true);
		isTutorialShown = true;
		tutorialPanel.transform.FindChild ("tutorialLabel").GetComponent<UILabel> ().text = tutorialText;
	}
	/// <summary>
	/// Steering controls are switched only for the mode that uses them. In tilt mode (1) only the
	/// pedal and boost buttons change.
	/// </summary>
	public void SetButtonsStatus (bool enable){

		accForward.SetActive(enable);
		brakeBtn.SetActive(enable);
		accBack.SetActive(enable);
		boostBtn.SetActive(enable);
		if (UserPrefs.accelerometerFactor == 0) {
			steeringWheel.gameObject.SetActive (enable);
		} else if (UserPrefs.accelerometerFactor == 2) {
			leftBtn.SetActive(enable);
			rightBtn.SetActive(enable);
		}
	}
	public void ShowControlsTutorial(string tutorialText, float t){
		StartCoroutine (ShowControlsTutorialWait (tutorialText, t));
	}
	/// <summary>
	/// Slows play almost to a stop and reveals only the button the current LevelHandler step asks
	/// for, with a TweenScale pulse on it. The matching onPress handler then restores timeScale,
	/// hides the panel and records the step as done.
	/// </summary>
	public IEnumerator ShowControlsTutorialWait(string tutorialText, float t){
		yield return new WaitForSeconds (t);
		controlsTutorialPanel.SetActive(true);
		isControlsTutorialShown = true;
		controlsTutorialPanel.transform.FindChild ("tutorialLabel").GetComponent<UILabel> ().text = tutorialText;
		Time.timeScale = 0.001f;
		switch(LevelHandler.Instance.GetCurrentTutorialState()){

		// The reverse pedal appears here too, without a pulse, so it is already on screen for the
		// next step.
		case LevelHandler.TutorialProgress.PRESSACCLERATOR:
			accForward.SetActive(true);
			accBack.SetActive(true);
			accForward.GetComponent<TweenScale>().enabled = true;
			break;
		case LevelHandler.TutorialProgress.PRESSBACKACCLERATOR:

			accBack.SetActive(true);
			accBack.GetComponent<TweenScale>().enabled = true;
			break;
		case LevelHandler.TutorialProgress.PRESSBRAKE:
			brakeBtn.SetActive(true);
			brakeBtn.GetComponent<TweenScale>().enabled = true;
			break;
		// Both turn steps also pulse the accelerator, and the turn handlers stop that pulse again.
		case LevelHandler.TutorialProgress.TURNLEFT:
			leftBtn.SetActive(true);
			leftBtn.GetComponent<TweenScale>().enabled = true;
			accForward.GetComponent<TweenScale>().enabled = true;
			break;
		case LevelHandler.TutorialProgress.TURNRIGHT:
			rightBtn.SetActive(true);
			rightBtn.GetComponent<TweenScale>().enabled = true;
			accForward.GetComponent<TweenScale>().enabled = true;
			break;
		}
	}
	public SteeringWheel steeringWheel;
	public GameObject leftSteerBtn;
	public GameObject rightSteerBtn;
	/// <summary>
	/// Runs once per physics step. In FixedUpdate, Time.deltaTime gives the fixed step, so the
	/// timer and the lerps advance by that amount on each call.
	/// </summary>
	private void FixedUpdate()
	{
		// The car is looked up lazily from the camera's target because it may not exist yet when
		// Start runs. The lookup is retried on each step until both the car and its VehicleControl
		// are found.
		if (!car || !carScript) {
			if (Camera.main != null) {
				if(Camera.main.GetComponent<VehicleCamera>().target )
				car = Camera.main.GetComponent<VehicleCamera>().target.gameObject;
				if (!carScript && car) {
					carScript = car.GetComponent<VehicleControl> ();
				}
			}
		}
		// Eases the bar toward current/max health. With a 0.02 s step, each call closes 4% of the
		// remaining gap.
		healthSprite.fillAmount = Mathf.Lerp (healthSprite.fillAmount, UserPrefs.health / UserPrefs.PoliceCarHealth, 2 * Time.deltaTime);
		// RPM is shown in hundreds: a value of 3450 displays as 34.
		rpmLabel.text = ((int)(UserPrefs.rpmValue / 100)).ToString ();

		gearLabel.text = UserPrefs.CurrentGear.ToString ();
		// The speed shows once the camera has a target car.
		if (carScript)
			speedLabel.text = ((int)(carScript.speed )).ToString();
		// The boost indicator flag is set from outside this class. onPressBoost clears it.
		if (boostIndicator) {
			boostBtn.GetComponent<TweenScale>().enabled = true;
			if (!boostArrowIndicator.activeSelf) {
				boostArrowIndicator.SetActive (true);
			}
		} else if (!boostIndicator) {
			boostBtn.GetComponent<TweenScale>().enabled = false;
			boostArrowIndicator.SetActive(false);
		}
		if (respawnIndicator) {
			leftRespawnBtn.GetComponent<TweenScale>().enabled = true;


			if (!respawnArrowIndicator.activeSelf) {
				respawnArrowIndicator.SetActive (true);
			}
		} else{
			leftRespawnBtn.GetComponent<TweenScale>().enabled = false;
			respawnArrowIndicator.SetActive(false);
		}
		// While the gauge is above 0, each step adds 0.1 along the car's forward direction to its
		// rigidbody velocity and drains BoostSubtractionSpeed. When the gauge runs out, boost ends
		// even if the button is still held.
		if (isBoost) {
			if (boostSprite.fillAmount > 0) {
				Camera.main.GetComponent<MotionBlur>().enabled = true;
				car.GetComponent<Rigidbody>().velocity += car.transform.forward * 0.1f;
				boostSprite.fillAmount -= UserPrefs.BoostSubtractionSpeed;
			} else {
				isBoost = false;
				Camera.main.GetComponent<MotionBlur>().enabled = false;
			}
		} else {
			if(boostSprite.fillAmount < 1)
				boostSprite.fillAmount += UserPrefs.BoostAdditionSpeed;
		}

		// The timer runs only during GAMEPLAY, with neither tutorial panel open.
		if ((GameManager.Instance.GetCurrentGameState () == GameManager.GameState.GAMEPLAY) && (!isTutorialShown)&&(!isControlsTutorialShown)) {
			time -= Time.deltaTime;
			fuelSprite.fillAmount = Mathf.Lerp (fuelSprite.fillAmount, time / levelTime, 4 * Time.deltaTime);
			// The isLevelFinished check stops a time-up from firing after the finish. Setting
			// timeScale to 0 freezes play until AddTime resumes it.
			if (time <= 0) {
				if (!WheelControllerGenericNew.isLevelFinished) {
					GAManager.Instance.LogDesignEvent ("TimeUp::Level" + UserPrefs.currentLevel);
					GameManager.Instance.ChangeState (GameManager.GameState.TIMEOVER);
					Time.timeScale = 0;
				}
			}
			timerLabel.text = ((int)time).ToString ();
		}

		// Button steering accumulates with no limit here: holding left for 10 steps gives -5.
		if (UserPrefs.accelerometerFactor == 2) {
			if (isLeft == true) {
				steerPressedTime -= factor; 
			} else if (isRight == true) {
				steerPressedTime += factor; 
			}
		}

		if (UserPrefs.accelerometerFactor == 0) {
			steerPressedTime = (steeringWheel.GetInput ());
		}
		if (UserPrefs.accelerometerFactor == 1) {
			// Dead zone: tilt counts only when 2x is beyond ±0.4, which means |x| > 0.2. Then
			// steering is x*1.5, so x = 0.3 gives 0.45 and x = 0.15 gives 0.
			if ((Input.acceleration.x * 2) < -0.4f || Input.acceleration.x * 2 > 0.4f) {
				steerPressedTime = Input.acceleration.x * 1.5f;
			} else {
				steerPressedTime = 0;
			}
		}

		if (isAccel == true) {
			accelPressedTime += factor;
			reversePressedTime = 0;
                
		} else if (isReverse == true) {
			reversePressedTime += factor;
			accelPressedTime = 0;
		} else {
			// Decay example: a value of 3 on release goes 3 → 0.5 → -2 → -4.5. At -4.5 it fails
			// the >= -2 test and stops.
			if (accelPressedTime >= -2) {
				accelPressedTime -= factor * 5;
			}
			if (reversePressedTime >= -2) {
				reversePressedTime -= factor * 5;
			}
		}
	}
	public void EnableRespawnBtn(bool status)
	{
		respawnBtn.SetActive (status);
	}

	/// <summary>
	/// Pause works only during GAMEPLAY. It stops time completely rather than slowing it.
	/// </summary>
	public void onClickPauseButton(){
		if (GameManager.Instance.GetCurrentGameState () != GameManager.GameState.GAMEPLAY) {
			return;
		}

		Time.timeScale = 0;
		GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.PAUSED);
	}
	public void onClickCameraButton(){
		if (GameManager.Instance.GetCurrentGameState () != GameManager.GameState.GAMEPLAY) {
			return;
		}


		Camera.main.GetComponent<VehicleCamera>().ToggleCamerView();
	}
	/// <summary>
	/// Respawn also clears any respawn prompt set by other code before VehicleCamera resets the
	/// car.
	/// </summary>
	public void onPressRespawn (bool isDown){
		if (GameManager.Instance.GetCurrentGameState () != GameManager.GameState.GAMEPLAY) {
			return;
		}


		respawnIndicator = false;


		leftRespawnBtn.GetComponent<TweenScale>().enabled = false;
		respawnArrowIndicator.SetActive(false);
		Camera.main.GetComponent<VehicleCamera>().RestCar(0);
	}
	/// <summary>
	/// Every onPress handler follows the same rule. If the controls tutorial is up and its step
	/// matches this button, it resumes time, stops the pulse, hides the panel and records the
	/// finished step. Otherwise the press only sets its input flag.
	/// </summary>
	public void onPressAccelerateBack(bool isDown){
		if (GameManager.Instance.GetCurrentGameState () != GameManager.GameState.GAMEPLAY) {
			return;
		}

		isReverse = true;
		if (isControlsTutorialShown) {
            if (LevelHandler.Instance.GetCurrentTutorialState() == LevelHandler.TutorialProgress.PRESSBACKACCLERATOR) {
                Time.timeScale = 1;
                accBack.GetComponent<TweenScale>().enabled = false;

                isControlsTutorialShown = false;
                controlsTutorialPanel.SetActive(false);
                LevelHandler.Instance.SetTutorialType(LevelHandler.TutorialProgress.ACCLERATORBACKPRESSED);
            }
		}
	}
	/// <summary>
	/// Each release puts its button back at the resting scale of 1.1, whatever size a TweenScale
	/// pulse has left it at.
	/// </summary>
	public void onReleaseAccelerateBack(){
		isReverse = false;
		accBack.transform.localScale = new Vector3 (1.1f, 1.1f, 1);
	}
	public void onPressAccelerateForward(bool isDown){
		if (GameManager.Instance.GetCurrentGameState () != GameManager.GameState.GAMEPLAY) {
			return;
		}

		isAccel = true;
		if (isControlsTutorialShown) {
            if (LevelHandler.Instance.GetCurrentTutorialState() == LevelHandler.TutorialProgress.PRESSACCLERATOR) {

                Time.timeScale = 1;
                accForward.GetComponent<TweenScale>().enabled = false;
                isControlsTutorialShown = false;
                controlsTutorialPanel.SetActive(false);
                LevelHandler.Instance.SetTutorialType(LevelHandler.TutorialProgress.ACCLERATORPRESSED);
            }
		}
		// soundChanged limits the cut to once per hold. The release divides by 0.55 because 1 -
		// 0.45 = 0.55, so 0.5 becomes 0.275 on press and 0.5 again on release.
		if (!soundChanged) {
			// Holding the accelerator cuts the sound volume by 45%; the release gives it back.
			soundManagerAudio.volume = soundManagerAudio.volume - ((soundManagerAudio.volume*(45))/100);
			soundChanged = true;
		}

	}
	public void onReleaseAccelerateForward(){
		isAccel = false;
		accForward.transform.localScale = new Vector3 (1.1f, 1.1f, 1);
		if (soundChanged) {
			soundManagerAudio.volume = soundManagerAudio.volume / 0.55f;
			soundChanged = false;
		}
	}
	public void onPressBrake(bool isDown){
		if (GameManager.Instance.GetCurrentGameState () != GameManager.GameState.GAMEPLAY) {
			return;
		}


		if (isControlsTutorialShown) {
            if (LevelHandler.Instance.GetCurrentTutorialState() == LevelHandler.TutorialProgress.PRESSBRAKE) {
                Time.timeScale = 1;
                brakeBtn.GetComponent<TweenScale>().enabled = false;
                isControlsTutorialShown = false;
                controlsTutorialPanel.SetActive(false);
                LevelHandler.Instance.SetTutorialType(LevelHandler.TutorialProgress.BRAKEPRESSED);
            }
		}
		
		// The brake flag is set whether or not a tutorial step matched.
		isBrakePressed = true;		
	}
	public void onReleaseBrake(){
		isBrakePressed = false;
		brakeBtn.transform.localScale = new Vector3 (1.1f, 1.1f, 1);
	}
	/// <summary>
	/// Boost also sets isAccel so the car drives forward while boosting. onReleaseBoost clears
	/// isAccel as well.
	/// </summary>
	public void onPressBoost(bool isDown){
		if (GameManager.Instance.GetCurrentGameState () != GameManager.GameState.GAMEPLAY) {
			return;
		}
		isBoost = true;
		isAccel = true;



		boostIndicator = false;
		boostBtn.GetComponent<TweenScale>().enabled = false;
		boostArrowIndicator.SetActive(false);
	}
	public void onReleaseBoost(){
		isBoost = false;
		// Camera.main can be null, for example when ShowTutorialWait releases the controls.
		if(Camera.main != null)
		Camera.main.GetComponent<MotionBlur> ().enabled = false;
		isAccel = false;
	}

	public void onPressTurnLeft(bool isDown){
		if (GameManager.Instance.GetCurrentGameState () != GameManager.GameState.GAMEPLAY) {
			return;
		}



		// Pressing one side releases the other, so isLeft and isRight are never both true and
		// steerPressedTime restarts from 0.
		isLeft = true;
		onReleaseTurnRight ();
		if (isControlsTutorialShown) {
            if (LevelHandler.Instance.GetCurrentTutorialState() == LevelHandler.TutorialProgress.TURNLEFT) {
                Time.timeScale = 1;
                leftBtn.GetComponent<TweenScale>().enabled = false;
                accForward.GetComponent<TweenScale>().enabled = false;
                isControlsTutorialShown = false;
                controlsTutorialPanel.SetActive(false);
                LevelHandler.Instance.SetTutorialType(LevelHandler.TutorialProgress.LEFTTURNED);
            }
		}


	}
	public void onReleaseTurnLeft(){
		steerPressedTime = 0;
		isLeft = false;
		leftBtn.transform.localScale = new Vector3 (1.1f, 1.1f, 1);
	}

	public void onPressTurnRight(bool isDown){
		if (GameManager.Instance.GetCurrentGameState () != GameManager.GameState.GAMEPLAY) {
			return;
		}


		isRight = true;
		onReleaseTurnLeft ();
		if (isControlsTutorialShown) {
            if (LevelHandler.Instance.GetCurrentTutorialState() == LevelHandler.TutorialProgress.TURNRIGHT) {
                Time.timeScale = 1;
                rightBtn.GetComponent<TweenScale>().enabled = false;
                accForward.GetComponent<TweenScale>().enabled = false;
                isControlsTutorialShown = false;
                controlsTutorialPanel.SetActive(false);
                LevelHandler.Instance.SetTutorialType(LevelHandler.TutorialProgress.RIGHTTURNED);
            }
		}
	}
	public void onReleaseTurnRight(){
		steerPressedTime = 0;
		isRight = false;
		rightBtn.transform.localScale = new Vector3 (1.1f, 1.1f, 1);
	}

	/// <summary>
	/// Closes the plain tutorial popup, lets the level timer run again and returns play to full
	/// speed.
	/// </summary>
	public void OnClickTutorialCross(){
		isTutorialShown = false;
		tutorialPanel.SetActive (false);
		Time.timeScale = 1;
	}

	/// <summary>
	/// The parameter hides the field, hence this.time. Setting timeScale to 1 also undoes the 0 set
	/// at time-up, so added time can resume a timed-out level.
	/// </summary>
	public void AddTime(float time){
		Time.timeScale = 1;
		this.time += time;
	}
	public void ShowRespawnButton(bool show){
		respawnBtn.SetActive (show);
	}
	public void ShowAlert(bool show){
		alertSprite.SetActive (show);
	}

	/// <summary>
	/// Returns seconds left. This goes below 0 once the timer has run out, because FixedUpdate
	/// keeps subtracting.
	/// </summary>
	public float GetRemainingTime(){
		return this.time;
	}
}
