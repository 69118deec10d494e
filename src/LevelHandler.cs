/*
 * Runs each numbered level of a car chase, driven by UserPrefs.currentLevel. On load, Awake shows
 * the matching scene object, sets static enemy-car tuning values and logs analytics, and Start
 * then spawns the matching iRDS level prefab. After that, nothing runs per frame. Other scripts
 * report progress through SetCurrentLevelState and SetTutorialType, and each of these stores the
 * value and immediately re-runs UpdateLevelObjectives. That method branches on the level and then
 * on the state: ENTERCAR does a one-time chase setup, and ENEMYDESTROYED counts kills until the
 * level's threshold is reached and then reports completion.
 */
using UnityEngine;
using GameAnalyticsSDK;

public class LevelHandler : SingeltonBase<LevelHandler>
{
	/// <summary>
	/// Filled in order by the ENTERCAR loops: entry i tracks the i-th Player-tagged object. It
	/// needs at least as many entries as there are such objects, each carrying a MapHandler, or the
	/// loop throws an IndexOutOfRangeException.
	/// </summary>
	public GameObject[] mapTargtes;

	/// <summary>
	/// Only stored and returned through SetCurrentActionState and GetCurrentActionState; no branch
	/// in this class reads it.
	/// </summary>
	public enum ActionTypes{
		NoAction,
		Punch,
		Fire,
		Dialogue,
		Challan,
		Run,
		HandsUp
	}
	/// <summary>
	/// Changed only by SetCurrentLevelState, which copies the outgoing current state here before
	/// replacing it.
	/// </summary>
	private LevelState previousLevelState;
	private LevelState currentLevelState;
	private ActionTypes currentActionType;
	/// <summary>
	/// Reset to ANY in both Awake and Start while the level hasn't started; SetVehicleType is the
	/// only other writer here.
	/// </summary>
	private VehicleType VehicleToFollow;
	/// <summary>
	/// Static, so it keeps its value across scene loads unless Awake or Start clears it.
	/// </summary>
	public static bool isToChaseSpecificCar = false;
	/// <summary>
	/// Read only by the level 1 branch of UpdateLevelObjectives, which shows a prompt or advances
	/// the tutorial according to this value.
	/// </summary>
	private TutorialProgress TutorialToShow;

	//Tutorial Variables
	private bool isOnExitCarTutorialShown = false;
	private bool isOnGoCarTutorialShown = false;
	private bool isOnStopCarTutorialShown = false;
	private bool isOnEnterCarTutorialShown = false;

	private LevelObjectiveManager objectiveManager;
	public HUDMenuEventListner hud;
	/// <summary>
	/// Static and filled per level by LoadEnemyHealthValues, together with
	/// PoliceCar_OnOpponentCollisionImpact; for example, level 3 gives 120 and 2.5.
	/// </summary>
	public static float thiefCarHealth;
	public static float PoliceCar_OnOpponentCollisionImpact;
	public GameObject map;
	public Camera mapCamera;
	/// <summary>
	/// Guards the ENTERCAR setup. UpdateLevelObjectives runs on every state or tutorial change, so
	/// without this flag each new call would redo the setup. Level 1's BRAKEPRESSED step and level
	/// 3's ENEMYDESTROYED clear it again.
	/// </summary>
	bool isLevelRespawn = false;
	/// <summary>
	/// Counts destroyed enemies, plus one extra step in levels 1 to 3, where entering the car
	/// raises it. Each level ends when this reaches its own threshold in ENEMYDESTROYED.
	/// </summary>
	int levelRepeater = 0;
	int challanCounter = 0;
	int warningCounter = 0;
	public GameObject joystick;
	/// <summary>
	/// Set on the first ENTERCAR. Once it is true, Start skips its reset, so an ENTERCAR that
	/// arrives between Awake and Start keeps its map and counter.
	/// </summary>
	bool isLevelStarted = false;
	/// <summary>
	/// Assigned only on level 1's first car entry.
	/// </summary>
	GameObject[] enemyCars;
	int enemyCarsCount;
	/// <summary>
	/// UpdateLevelObjectives has branches only for ENTERCAR and ENEMYDESTROYED; any other value is
	/// still recorded as current and previous but triggers nothing here.
	/// </summary>
	public enum LevelState
	{
		ENTERCAR,
		EXITCAR,
		STOPCAR,
		CARSPOTTED,
		LETGOCAR,
		CHALLAN,
		DIALOGUE,	
		FIGHT,		
		DESTROYCAR,
		DRIVEROUTOFCAR,
		PERFORMCHALLAN,
		ISSUEWARNING,
		ARRESTED,
		DRIVERRANAWAY,
		HITONFACE,
		ENEMYDESTROYED
	}
	/// <summary>
	/// Level 1 advances through these in order: PRESSACCLERATOR, then ACCLERATORPRESSED to
	/// TURNLEFT, LEFTTURNED to TURNRIGHT, RIGHTTURNED to PRESSBRAKE, and BRAKEPRESSED starts the
	/// chase. NONE shows nothing.
	/// </summary>
	public enum TutorialProgress{
		PRESSACCLERATOR,
		ACCLERATORPRESSED,
		PRESSBACKACCLERATOR,
		ACCLERATORBACKPRESSED,
		PRESSBRAKE,
		BRAKEPRESSED,	
		TURNRIGHT,		
		RIGHTTURNED,
		LEFTTURNED,
		TURNLEFT,
		NONE
	}

	public enum VehicleType{
		ANY,
		Truck,
		CarYellow,
		CarGray,
		CarRed,
		Bus
	}
	/// <summary>
	/// One scene object per level, indexed by LoadCurrentLevel. Awake dereferences every slot, so
	/// an empty slot throws before the level loads.
	/// </summary>
	public Transform[] levelsArray = new Transform[24];
	// Use this for initialization
	void Start ()
	{	

			// Repeats the reset Awake does. It is skipped if an ENTERCAR has already arrived, so
			// that the setup it made survives.
			if (!isLevelStarted) {
				VehicleToFollow = VehicleType.ANY;
				isToChaseSpecificCar = false;

				map.SetActive (false);
				levelRepeater = 0;
			}
		// Spawns the chase prefab only after Awake has activated this level's scene object.
		LoadiRdsLevels ();

	}
	void Update(){
	}
	void Awake(){
		// Static, so a finished flag from the previous level would otherwise persist; level 1's
		// tutorial prompts are shown only while it is false.
		WheelControllerGenericNew.isLevelFinished = false;
		if (!isLevelStarted) {
			VehicleToFollow = VehicleType.ANY;
			isToChaseSpecificCar = false;

			map.SetActive (false);
			levelRepeater = 0;
		}
		// Hides all 24 level objects first so that LoadCurrentLevel leaves exactly one active.
		foreach (Transform levelGameObject in levelsArray) {
			levelGameObject.gameObject.SetActive (false);
		}
		// The tutorial start event is logged only for episode 1, level 1.
		if (UserPrefs.currentEpisode == 1 && UserPrefs.currentLevel == 1) {
			GAManager.Instance.LogDesignEvent ("Tutorial:lvlStart");
		}
		// The level name is built from the number; level 7 logs "Level7" under "outdoor" and
		// "LevelStart".
		GAManager.Instance.LogProgressionEvent (GAProgressionStatus.Start, "outdoor", "LevelStart", "Level" + UserPrefs.currentLevel, 0);
		//Load Current Level
		LoadCurrentLevel ();
		// Runs after the level object is active, so the static health values are in place before
		// any chase starts in Start.
		LoadEnemyHealthValues ();
	}
	/// <summary>
	/// Sets the static enemy health and per-collision impact for levels 1 to 24 and then saves
	/// UserPrefs. For any other level number, neither static value is assigned, so both keep
	/// whatever they held before, but Save still runs.
	/// </summary>
	void LoadEnemyHealthValues(){

		// Health does not rise strictly with the level: level 3 has 120 and level 4 has 90. Impact
		// peaks at 3.5 from level 17 onward.
		switch (UserPrefs.currentLevel) {
		case 1:
			thiefCarHealth = 20;
			PoliceCar_OnOpponentCollisionImpact = 1f;
			break;
		case 2:
			thiefCarHealth = 55;
			PoliceCar_OnOpponentCollisionImpact = 1.5f;
			break;
		case 3:
			thiefCarHealth = 120;
			PoliceCar_OnOpponentCollisionImpact = 2.5f;
			break;
		case 4:
			thiefCarHealth = 90;
			PoliceCar_OnOpponentCollisionImpact = 2.5f;
			break;
		case 5:
			thiefCarHealth = 100;
			PoliceCar_OnOpponentCollisionImpact = 3f;
			break;
		case 6:
			thiefCarHealth = 110;
			PoliceCar_OnOpponentCollisionImpact = 3f;
			break;
		case 7:
			thiefCarHealth = 120;
			PoliceCar_OnOpponentCollisionImpact = 2f;
			break;
		case 8:
			thiefCarHealth = 160;
			PoliceCar_OnOpponentCollisionImpact = 2f;
			break;
		case 9:
			thiefCarHealth = 180;
			PoliceCar_OnOpponentCollisionImpact = 2f;
			break;
		case 10:
			thiefCarHealth = 200;
			PoliceCar_OnOpponentCollisionImpact = 2f;
			break;
		case 11:
			thiefCarHealth = 220;
			PoliceCar_OnOpponentCollisionImpact = 3f;
			break;
		case 12:
			thiefCarHealth = 200;
			PoliceCar_OnOpponentCollisionImpact = 3f;
			break;
		case 13:
			thiefCarHealth = 200;
			PoliceCar_OnOpponentCollisionImpact = 3f;
			break;
		case 14:
			thiefCarHealth = 200;
			PoliceCar_OnOpponentCollisionImpact = 3f;
			break;
		case 15:
			thiefCarHealth = 200;
			PoliceCar_OnOpponentCollisionImpact = 3f;
			break;
		case 16:
			thiefCarHealth = 200;
			PoliceCar_OnOpponentCollisionImpact = 3f;
			break;
		case 17:
			thiefCarHealth = 200;
			PoliceCar_OnOpponentCollisionImpact = 3.5f;
			break;
		case 18:
			thiefCarHealth = 200;
			PoliceCar_OnOpponentCollisionImpact = 3.5f;
			break;
		case 19:
			thiefCarHealth = 220;
			PoliceCar_OnOpponentCollisionImpact = 3.5f;
			break;
		case 20:
			thiefCarHealth = 220;
			PoliceCar_OnOpponentCollisionImpact = 3.5f;
			break;

		case 21:
			thiefCarHealth = 220;
			PoliceCar_OnOpponentCollisionImpact = 3.5f;
			break;
		case 22:
			thiefCarHealth = 220;
			PoliceCar_OnOpponentCollisionImpact = 3.5f;
			break;
		case 23:
			thiefCarHealth = 220;
			PoliceCar_OnOpponentCollisionImpact = 3.5f;
			break;
		case 24:
			thiefCarHealth = 220;
			PoliceCar_OnOpponentCollisionImpact = 3.5f;
			break;

		}
		// Runs on every call, whether or not a case matched.
		UserPrefs.Save ();
	}

	/// <summary>
	/// Instantiates one prefab from Resources at the world origin with no rotation. Level 1 gets
	/// the tutorial prefab, and level n from 2 to 24 gets the prefab numbered n-1; for example,
	/// level 12 loads iRDS_Level11. Any other level spawns nothing.
	/// </summary>
	void LoadiRdsLevels(){

		switch (UserPrefs.currentLevel) {
		case 1:
			// The path must match a Resources asset exactly; Resources.Load returns null for an
			// unknown path, and Instantiate throws on null.
			Instantiate (Resources.Load ("iRDSLevels/iRds_LevelTutorial"),new Vector3(0,0,0),Quaternion.identity);
			break;
		case 2:
			Instantiate (Resources.Load ("iRDSLevels/iRds_Level1"),new Vector3(0,0,0),Quaternion.identity);
			break;
		case 3:
			Instantiate (Resources.Load ("iRDSLevels/iRds_Level2"),new Vector3(0,0,0),Quaternion.identity);
			break;
		case 4:
			Instantiate (Resources.Load ("iRDSLevels/iRds_Level3"),new Vector3(0,0,0),Quaternion.identity);
			break;
		case 5:
			Instantiate (Resources.Load ("iRDSLevels/iRds_Level4"),new Vector3(0,0,0),Quaternion.identity);
			break;
		case 6:
			Instantiate (Resources.Load ("iRDSLevels/iRds_Level5"),new Vector3(0,0,0),Quaternion.identity);
			break;
		case 7:
			Instantiate (Resources.Load ("iRDSLevels/iRds_Level6"),new Vector3(0,0,0),Quaternion.identity);
			break;
		case 8:
			Instantiate (Resources.Load ("iRDSLevels/iRds_Level7"),new Vector3(0,0,0),Quaternion.identity);
			break;
		case 9:
			Instantiate (Resources.Load ("iRDSLevels/iRds_Level8"),new Vector3(0,0,0),Quaternion.identity);
			break;
		case 10:
			Instantiate (Resources.Load ("iRDSLevels/iRds_Level9"),new Vector3(0,0,0),Quaternion.identity);
			break;
		case 11:
			Instantiate (Resources.Load ("iRDSLevels/iRds_Level10"),new Vector3(0,0,0),Quaternion.identity);
			break;
		case 12:
			Instantiate (Resources.Load ("iRDSLevels/iRDS_Level11"),new Vector3(0,0,0),Quaternion.identity);
			break;
		case 13:
			Instantiate (Resources.Load ("iRDSLevels/iRDS_Level12"),new Vector3(0,0,0),Quaternion.identity);
			break;
		case 14:
			Instantiate (Resources.Load ("iRDSLevels/iRDS_Level13"),new Vector3(0,0,0),Quaternion.identity);
			break;
		case 15:
			Instantiate (Resources.Load ("iRDSLevels/iRDS_Level14"),new Vector3(0,0,0),Quaternion.identity);
			break;
		case 16:
			Instantiate (Resources.Load ("iRDSLevels/iRDS_Level15"),new Vector3(0,0,0),Quaternion.identity);
			break;
		case 17:
			Instantiate (Resources.Load ("iRDSLevels/iRDS_Level16"),new Vector3(0,0,0),Quaternion.identity);
			break;
		case 18:
			Instantiate (Resources.Load ("iRDSLevels/iRDS_Level17"),new Vector3(0,0,0),Quaternion.identity);
			break;
		case 19:
			Instantiate (Resources.Load ("iRDSLevels/iRDS_Level18"),new Vector3(0,0,0),Quaternion.identity);
			break;
		case 20:
			Instantiate (Resources.Load ("iRDSLevels/iRDS_Level19"),new Vector3(0,0,0),Quaternion.identity);
			break;
		case 21:
			Instantiate (Resources.Load ("iRDSLevels/iRDS_Level20"),new Vector3(0,0,0),Quaternion.identity);
			break;
		case 22:
			Instantiate (Resources.Load ("iRDSLevels/iRDS_Level21"),new Vector3(0,0,0),Quaternion.identity);
			break;
		case 23:
			Instantiate (Resources.Load ("iRDSLevels/iRDS_Level22"),new Vector3(0,0,0),Quaternion.identity);
			break;
		case 24:
			Instantiate (Resources.Load ("iRDSLevels/iRDS_Level23"),new Vector3(0,0,0),Quaternion.identity);
			break;
		}
	}

	void LoadCurrentLevel(){
		// Maps the 1-based level to a 0-based slot and wraps every 24: level 1 gives 0, level 24
		// gives 23, and level 25 gives 0 again. A level of 0 or less gives a negative remainder in
		// C#, which throws.
		levelsArray [(UserPrefs.currentLevel-1)%24].gameObject.SetActive (true);
	}

	public LevelState GetCurrentLevelState(){
		return currentLevelState;
	}
	public LevelState GetPreviousLevelState(){
		return previousLevelState;
	}
	public VehicleType GetVehicleToFollow(){
		return VehicleToFollow;
	}
	/// <summary>
	/// Records the old state, then runs the level logic synchronously. Setting the same state twice
	/// leaves previous equal to current and re-runs the branch, which is harmless for ENTERCAR once
	/// isLevelRespawn is set but counts another kill for ENEMYDESTROYED.
	/// </summary>
	public void SetCurrentLevelState(LevelState state){
		previousLevelState = currentLevelState;
		currentLevelState = state;
		UpdateLevelObjectives ();
	}
	public void SetVehicleType(VehicleType state){
		VehicleToFollow = state;
	}
	public ActionTypes GetCurrentActionState(){
		return currentActionType;
	}
	public void SetCurrentActionState(ActionTypes state){

		currentActionType = state;
	}
	/// <summary>
	/// Also re-runs the current state's branch before handling the tutorial, because
	/// UpdateLevelObjectives always switches on currentLevelState first.
	/// </summary>
	public void SetTutorialType(TutorialProgress state){

		TutorialToShow = state;
		UpdateLevelObjectives ();
	}
	public TutorialProgress GetCurrentTutorialState(){
		return TutorialToShow;
	}
	/// <summary>
	/// Dispatches on level, then on state. ENTERCAR marks the level started and, if isLevelRespawn
	/// is false, configures the Player-tagged cars, points map markers at them, allows racing and
	/// sets isLevelRespawn. ENEMYDESTROYED either counts toward the level's threshold or stops
	/// racing and calls levelCompleted. Level numbers outside 1 to 24 do nothing.
	/// </summary>
	public void UpdateLevelObjectives(){
		switch (UserPrefs.currentLevel) {
		// Level 1 runs the controls tutorial on the first car entry and the chase on the second
		// pass. After the state branch, it also handles the tutorial step on every call.
		case 1:
			switch (currentLevelState) {
			case LevelState.ENTERCAR:

				isLevelStarted = true;
				if(!isLevelRespawn){
					// The first entry starts the controls tutorial and hides the map camera; the
					// entry that BRAKEPRESSED starts runs the full chase setup.
					if(levelRepeater==0){
						Debug.LogError("EnterCar Level"+UserPrefs.currentLevel);
						levelRepeater++;
						enemyCars = GameObject.FindGameObjectsWithTag("Player");
						// Assigned directly rather than through SetTutorialType, so the prompt is
						// shown by the tutorial switch below in this same call instead of a nested
						// one.
						TutorialToShow = TutorialProgress.PRESSACCLERATOR;
						// The map camera stays off until the tutorial ends; the else branch turns
						// it back on.
						mapCamera.enabled = false;

					}
					else{
						// Reached only after BRAKEPRESSED has cleared isLevelRespawn while
						// levelRepeater is already 1.
						map.SetActive(true);
						mapCamera.enabled = true;
						hud.SetButtonsStatus (true);
						// With NONE set, the tutorial switch below shows nothing, both for the
						// rest of this call and for the later ENEMYDESTROYED call.
						TutorialToShow = TutorialProgress.NONE;
						int carNo=0;
						foreach(GameObject enemy in GameObject.FindGameObjectsWithTag("Player"))
						{
							// The last argument differs per car: the first gets 6, the second 7,
							// and so on.
							enemy.GetComponent<IRDSCarControllerAI> ().EnableSpeedRestriction (0, 113, true, 6+carNo);
							mapTargtes[carNo].SetActive(true);
							mapTargtes[carNo].GetComponent<MapHandler>().target = enemy.transform;
							carNo++;
						}
						hud.ShowTutorial ("Follow the car using the map and destroy it by hitting.", 4.4f,true);
						IRDSStatistics.SetCanRace (true);

					}


					// Set for both branches, so further calls with ENTERCAR skip setup until
					// something clears it again.
					isLevelRespawn = true;

				}
				break;
			
			// The tutorial switch below still runs afterwards; while TutorialToShow is NONE it
			// shows nothing.
			case LevelState.ENEMYDESTROYED:
				IRDSStatistics.SetCanRace (false);
				FindObjectOfType<WheelControllerGenericNew> ().levelCompleted (2f);
				break;
			
		}
			// The prompts stop once the static finished flag is set, which Awake resets on each
			// level load.
			if (!WheelControllerGenericNew.isLevelFinished) {
				switch (TutorialToShow) {
				
				case TutorialProgress.PRESSACCLERATOR:
				hud.ShowControlsTutorial ("Press Accelerator button to move forward.",0.5f);
					break;
				case TutorialProgress.PRESSBACKACCLERATOR:
					hud.ShowControlsTutorial ("Press Reverse button to reverse.",3f);
					break;
				case TutorialProgress.PRESSBRAKE:
					
					hud.ShowControlsTutorial ("Press Brake button to stop.",3f);
					break;
					
				
					
				case TutorialProgress.TURNLEFT:
					hud.ShowControlsTutorial ("Press Left steer and Accelerator buttons to turn left.",3f);
					break;

				case TutorialProgress.TURNRIGHT:
					hud.ShowControlsTutorial ("Press Right steer and Accelerator buttons to turn right.",3f);
					break;
				// Advancing via SetTutorialType re-enters this method, and the nested call shows
				// the left-turn prompt; the outer call then just breaks.
				case TutorialProgress.ACCLERATORPRESSED:
					SetTutorialType (TutorialProgress.TURNLEFT);
					break;
				case TutorialProgress.LEFTTURNED:
					SetTutorialType (TutorialProgress.TURNRIGHT);
					break;
				case TutorialProgress.RIGHTTURNED:
					SetTutorialType (TutorialProgress.PRESSBRAKE);
					break;


				// Clearing the guard and recursing lets the ENTERCAR branch run again, now through
				// the else path because levelRepeater is 1. This works only while the current
				// state is still ENTERCAR.
				case TutorialProgress.BRAKEPRESSED:
					isLevelRespawn = false;
					UpdateLevelObjectives ();
					break;
			}

			}
			break;
		// Levels 2 and 3 restrict a single car and complete on the first ENEMYDESTROYED; the
		// levelRepeater raise on entry isn't compared in their ENEMYDESTROYED branches.
		case  2:
			switch (currentLevelState) {
			
			
			case LevelState.ENTERCAR:
				isLevelStarted = true;
				if(!isLevelRespawn){
					map.SetActive(true);
					Debug.LogError("EnterCar Level"+UserPrefs.currentLevel);
					// FindGameObjectWithTag returns one object, so only one Player-tagged car gets
					// this restriction, while the loop below gives every one of them a map marker.
					GameObject.FindGameObjectWithTag("Player").GetComponent<IRDSCarControllerAI> ().EnableSpeedRestriction (0,36, true,20f);
					if(levelRepeater==0){
						levelRepeater++;
					}
					int carNo=0;
					foreach(GameObject enemy in GameObject.FindGameObjectsWithTag("Player"))
					{
						mapTargtes[carNo].SetActive(true);
						mapTargtes[carNo].GetComponent<MapHandler>().target = enemy.transform;
						carNo++;
					}
					isLevelRespawn = true;
					IRDSStatistics.SetCanRace (true);
					
				}
				break;
			
			case LevelState.ENEMYDESTROYED:
				IRDSStatistics.SetCanRace (false);
				FindObjectOfType<WheelControllerGenericNew> ().levelCompleted (2f);
				break;

			
		}
			break;
		// Level 3 uses different restriction values from level 2 and also clears isLevelRespawn
		// when the enemy is destroyed, so a later ENTERCAR would rerun the setup.
		case 3:
			switch (currentLevelState) {
			
			
			case LevelState.ENTERCAR:
				isLevelStarted = true;
				if(!isLevelRespawn){
					map.SetActive(true);
					Debug.LogError("EnterCar Level"+UserPrefs.currentLevel);
					GameObject.FindGameObjectWithTag("Player").GetComponent<IRDSCarControllerAI> ().EnableSpeedRestriction (0,30, true,24f);
					if(levelRepeater==0){
						levelRepeater++;
					}
					int carNo=0;
					foreach(GameObject enemy in GameObject.FindGameObjectsWithTag("Player"))
					{
						mapTargtes[carNo].SetActive(true);
						mapTargtes[carNo].GetComponent<MapHandler>().target = enemy.transform;
						carNo++;
					}
					isLevelRespawn = true;
					IRDSStatistics.SetCanRace (true);
					
				}
				break;
			
			case LevelState.ENEMYDESTROYED:
				IRDSStatistics.SetCanRace (false);
				FindObjectOfType<WheelControllerGenericNew> ().levelCompleted (2f);
				isLevelRespawn = false;
				break;

			
		}
			break;
		// The last argument starts at 26 for the first car. The level needs two kills, because
		// ENTER here doesn't raise levelRepeater.
		case  4:
			switch (currentLevelState) {
			
			
			case LevelState.ENTERCAR:
				isLevelStarted = true;
				if(!isLevelRespawn){
					map.SetActive(true);
					Debug.LogError("EnterCar Level"+UserPrefs.currentLevel);
					int carNo=0;
					foreach(GameObject enemy in GameObject.FindGameObjectsWithTag("Player"))
					{
						enemy.GetComponent<IRDSCarControllerAI> ().EnableSpeedRestriction (0,113, true,26+carNo);
						mapTargtes[carNo].SetActive(true);
						mapTargtes[carNo].GetComponent<MapHandler>().target = enemy.transform;
						carNo++;
					}

					isLevelRespawn = true;
					IRDSStatistics.SetCanRace (true);
					
				}
				break;
			
			case LevelState.ENEMYDESTROYED:
				// First kill: 0 is not 1, so the counter goes to 1 and a message is shown. Second
				// kill: the counter equals 1, so racing stops and the level completes.
				if(levelRepeater==1){
					IRDSStatistics.SetCanRace (false);
					FindObjectOfType<WheelControllerGenericNew> ().levelCompleted (2f);
				}
				else{
					levelRepeater++;
					hud.ShowTutorial ("Well done. Just One more left.", 1f, false);
				}
				
				
				break;
			
		}
			break;
			
			
		// Level 5 has no map marker loop; it restricts one car over eight separate ranges, applied
		// in ascending order, and completes on the first kill.
		case 5:
			switch (currentLevelState) {
			
			
			case LevelState.ENTERCAR:
				isLevelStarted = true;
				if(!isLevelRespawn){
					map.SetActive(true);
					Debug.LogError("EnterCar Level"+UserPrefs.currentLevel);
					IRDSCarControllerAI enemy = GameObject.FindGameObjectWithTag("Player").GetComponent<IRDSCarControllerAI> ();
					enemy.EnableSpeedRestriction (4, 8, true, 12);
					enemy.EnableSpeedRestriction (10, 26, true, 10);
					enemy.EnableSpeedRestriction (18, 30, true, 12);
					enemy.EnableSpeedRestriction (40,43, true, 12);
					enemy.EnableSpeedRestriction (47,50, true, 12);
					enemy.EnableSpeedRestriction (58,63, true, 18);
					enemy.EnableSpeedRestriction (71,78, true, 15);
					enemy.EnableSpeedRestriction (81,83, true, 18);
					// Requires an object tagged EnemyStop with a MapHandler, which is then pointed
					// at the Player-tagged car instead of an entry of mapTargtes.
					GameObject.FindGameObjectWithTag("EnemyStop").GetComponent<MapHandler>().target = GameObject.FindGameObjectWithTag("Player").transform;
					isLevelRespawn = true;
					IRDSStatistics.SetCanRace (true);
					
				}
				break;
			
			case LevelState.ENEMYDESTROYED:
				IRDSStatistics.SetCanRace (false);
				FindObjectOfType<WheelControllerGenericNew> ().levelCompleted (2f);
				
				break;

			
		}
			break;

		// Two kills end the level: the first raises levelRepeater from 0 to 1, and the second
		// matches 1 and completes.
		case 6:
			switch (currentLevelState) {
				
				
			case LevelState.ENTERCAR:
				isLevelStarted = true;
				if(!isLevelRespawn){
					map.SetActive(true);
					Debug.LogError("EnterCar Level"+UserPrefs.currentLevel);

					int carNo=0;
					foreach(GameObject enemy in GameObject.FindGameObjectsWithTag("Player"))
					{
						enemy.GetComponent<IRDSCarControllerAI> ().EnableSpeedRestriction (0,113, true,25+carNo);
						mapTargtes[carNo].SetActive(true);
						mapTargtes[carNo].GetComponent<MapHandler>().target = enemy.transform;
						carNo++;
					}
					isLevelRespawn = true;
					IRDSStatistics.SetCanRace (true);
					
				}
				break;
				
			case LevelState.ENEMYDESTROYED:
				if(levelRepeater==1){
					IRDSStatistics.SetCanRace (false);
					FindObjectOfType<WheelControllerGenericNew> ().levelCompleted (2f);
				}
				else{
					levelRepeater++;
				}
				break;
				
				
			}
			break;
			
			
		// Same setup and two-kill threshold as level 6.
		case 7:
			switch (currentLevelState) {
				
				
			case LevelState.ENTERCAR:
				isLevelStarted = true;
				if(!isLevelRespawn){
					map.SetActive(true);
					Debug.LogError("EnterCar Level"+UserPrefs.currentLevel);

					int carNo=0;
					foreach(GameObject enemy in GameObject.FindGameObjectsWithTag("Player"))
					{
						enemy.GetComponent<IRDSCarControllerAI> ().EnableSpeedRestriction (0,113, true,25+carNo);
						mapTargtes[carNo].SetActive(true);
						mapTargtes[carNo].GetComponent<MapHandler>().target = enemy.transform;
						carNo++;
					}
					isLevelRespawn = true;
					IRDSStatistics.SetCanRace (true);
					
				}
				break;
				
			case LevelState.ENEMYDESTROYED:
				if(levelRepeater==1){
					IRDSStatistics.SetCanRace (false);
					FindObjectOfType<WheelControllerGenericNew> ().levelCompleted (2f);
				}
				else{
					levelRepeater++;
				}
				break;
				
				
			}
			break;
			
		// One Player-tagged car first gets its own restriction, and then the loop applies a second
		// restriction to every car, that one included.
		case 8:
			switch (currentLevelState) {
				
				
			case LevelState.ENTERCAR:
				isLevelStarted = true;
				if(!isLevelRespawn){
					map.SetActive(true);
					Debug.LogError("EnterCar Level"+UserPrefs.currentLevel);
					GameObject.FindGameObjectWithTag("Player").GetComponent<IRDSCarControllerAI> ().EnableSpeedRestriction (0,137, true,24f);
					int carNo=0;
					foreach(GameObject enemy in GameObject.FindGameObjectsWithTag("Player"))
					{
						enemy.GetComponent<IRDSCarControllerAI> ().EnableSpeedRestriction (0,113, true,25+carNo);
						mapTargtes[carNo].SetActive(true);
						mapTargtes[carNo].GetComponent<MapHandler>().target = enemy.transform;
						carNo++;
					}
					isLevelRespawn = true;
					IRDSStatistics.SetCanRace (true);
					
				}
				break;
				
			case LevelState.ENEMYDESTROYED:
				// Three kills are needed: 0 becomes 1, 1 becomes 2, and the third kill matches 2.
				// Both increment branches do the same thing.
				if(levelRepeater==2){
					IRDSStatistics.SetCanRace (false);
					FindObjectOfType<WheelControllerGenericNew> ().levelCompleted (2f);
				}
				else if(levelRepeater == 1){
					levelRepeater++;
				}
				else{
					levelRepeater++;
				}
				
				break;
				
				
			}
			break;
			
			
		// Completes on the first kill, with no counter check.
		case 9:
			switch (currentLevelState) {
				
				
			case LevelState.ENTERCAR:
				isLevelStarted = true;
				if(!isLevelRespawn){
					map.SetActive(true);
					Debug.LogError("EnterCar Level"+UserPrefs.currentLevel);

					int carNo=0;
					foreach(GameObject enemy in GameObject.FindGameObjectsWithTag("Player"))
					{
						enemy.GetComponent<IRDSCarControllerAI> ().EnableSpeedRestriction (1,192, true,27+carNo);
						mapTargtes[carNo].SetActive(true);
						mapTargtes[carNo].GetComponent<MapHandler>().target = enemy.transform;
						carNo++;
					}
					isLevelRespawn = true;
					IRDSStatistics.SetCanRace (true);
					
				}
				break;
				
			case LevelState.ENEMYDESTROYED:
				IRDSStatistics.SetCanRace (false);
				FindObjectOfType<WheelControllerGenericNew> ().levelCompleted (2f);
				
				break;
				
				
			}
			break;
			
			
			
		case 10:
			switch (currentLevelState) {
				
				
			case LevelState.ENTERCAR:
				isLevelStarted = true;
				if(!isLevelRespawn){
					map.SetActive(true);
					Debug.LogError("EnterCar Level"+UserPrefs.currentLevel);
					// The only level after 1 that shows an on-screen hint when the car is entered.
					hud.ShowTutorial ("Chase car shown on map. Destroy it by hitting.", 0.5f,true);
					int carNo=0;
					foreach(GameObject enemy in GameObject.FindGameObjectsWithTag("Player"))
					{
						enemy.GetComponent<IRDSCarControllerAI> ().EnableSpeedRestriction (1,105, true,20+carNo);
						mapTargtes[carNo].SetActive(true);
						mapTargtes[carNo].GetComponent<MapHandler>().target = enemy.transform;
						carNo++;
					}
					
					isLevelRespawn = true;
					IRDSStatistics.SetCanRace (true);
					
				}
				break;
				
			case LevelState.ENEMYDESTROYED:
				// Three kills are needed, counting 0, 1, 2 as in level 8.
				if(levelRepeater==2){
					IRDSStatistics.SetCanRace (false);
					FindObjectOfType<WheelControllerGenericNew> ().levelCompleted (2f);
				}
				else{
					levelRepeater++;
				}
				
				break;
				
				
			}
			break;
			
		// From here on, ENTERCAR gives each car the restriction with arguments 1, 105 and a last
		// argument of 30 plus its index; only the kill threshold differs per level.
		case 11:
			switch (currentLevelState) {
				
				
			case LevelState.ENTERCAR:
				isLevelStarted = true;
				if(!isLevelRespawn){
					map.SetActive(true);
					Debug.LogError("EnterCar Level"+UserPrefs.currentLevel);
					int carNo=0;
					foreach(GameObject enemy in GameObject.FindGameObjectsWithTag("Player"))
					{
						enemy.GetComponent<IRDSCarControllerAI> ().EnableSpeedRestriction (1,105, true,30+carNo);
						mapTargtes[carNo].SetActive(true);
						mapTargtes[carNo].GetComponent<MapHandler>().target = enemy.transform;
						carNo++;
					}

					isLevelRespawn = true;
					IRDSStatistics.SetCanRace (true);
					
				}
				break;
				
			case LevelState.ENEMYDESTROYED:
				// Three kills are needed.
				if(levelRepeater==2){
					IRDSStatistics.SetCanRace (false);
					FindObjectOfType<WheelControllerGenericNew> ().levelCompleted (2f);
				}
				else{
					levelRepeater++;
				}
				break;
				
				
			}
			break;
		case 12:
			switch (currentLevelState) {
				
				
			case LevelState.ENTERCAR:
				isLevelStarted = true;
				if(!isLevelRespawn){
					map.SetActive(true);
					Debug.LogError("EnterCar Level"+UserPrefs.currentLevel);

					int carNo=0;
					foreach(GameObject enemy in GameObject.FindGameObjectsWithTag("Player"))
					{
						enemy.GetComponent<IRDSCarControllerAI> ().EnableSpeedRestriction (1,105, true,30+carNo);
						mapTargtes[carNo].SetActive(true);
						mapTargtes[carNo].GetComponent<MapHandler>().target = enemy.transform;
						carNo++;
					}
					isLevelRespawn = true;
					IRDSStatistics.SetCanRace (true);
					
				}
				break;
				
			case LevelState.ENEMYDESTROYED:
				// Two kills are needed: the counter goes from 0 to 1 and then matches.
				if(levelRepeater==1){
					IRDSStatistics.SetCanRace (false);
					FindObjectOfType<WheelControllerGenericNew> ().levelCompleted (2f);
				}
				else{
					levelRepeater++;
				}
				
				break;
				
				
			}
			break;
		// Two kills are needed, as in level 12.
		case 13:
			switch (currentLevelState) {
				
				
			case LevelState.ENTERCAR:
				isLevelStarted = true;
				if(!isLevelRespawn){
					map.SetActive(true);
					Debug.LogError("EnterCar Level"+UserPrefs.currentLevel);

					int carNo=0;
					foreach(GameObject enemy in GameObject.FindGameObjectsWithTag("Player"))
					{
						enemy.GetComponent<IRDSCarControllerAI> ().EnableSpeedRestriction (1,105, true,30+carNo);
						mapTargtes[carNo].SetActive(true);
						mapTargtes[carNo].GetComponent<MapHandler>().target = enemy.transform;
						carNo++;
					}
					isLevelRespawn = true;
					IRDSStatistics.SetCanRace (true);
					
				}
				break;
				
			case LevelState.ENEMYDESTROYED:
				if(levelRepeater==1){
					IRDSStatistics.SetCanRace (false);
					FindObjectOfType<WheelControllerGenericNew> ().levelCompleted (2f);
				}
				else{
					levelRepeater++;
				}
				
				break;
				
				
			}
			break;	
		case 14:
			switch (currentLevelState) {
				
				
			case LevelState.ENTERCAR:
				isLevelStarted = true;
				if(!isLevelRespawn){
					map.SetActive(true);
					Debug.LogError("EnterCar Level"+UserPrefs.currentLevel);

					int carNo=0;
					foreach(GameObject enemy in GameObject.FindGameObjectsWithTag("Player"))
					{
						enemy.GetComponent<IRDSCarControllerAI> ().EnableSpeedRestriction (1,105, true,30+carNo);
						mapTargtes[carNo].SetActive(true);
						mapTargtes[carNo].GetComponent<MapHandler>().target = enemy.transform;
						carNo++;
					}
					

					isLevelRespawn = true;
					IRDSStatistics.SetCanRace (true);
					
				}
				break;
				
			case LevelState.ENEMYDESTROYED:
				// Nothing in level 14 raises levelRepeater, so it is still 0 and the first kill
				// completes the level; a non-zero value would make kills do nothing.
				if(levelRepeater==0){
					IRDSStatistics.SetCanRace (false);
					FindObjectOfType<WheelControllerGenericNew> ().levelCompleted (2f);
				}
				else{
				}
				break;
				
				
			}
			break;
			
			
		// Two kills are needed.
		case 15:
			switch (currentLevelState) {
				
				
			case LevelState.ENTERCAR:
				isLevelStarted = true;
				if(!isLevelRespawn){
					map.SetActive(true);
					Debug.LogError("EnterCar Level"+UserPrefs.currentLevel);

					int carNo=0;
					foreach(GameObject enemy in GameObject.FindGameObjectsWithTag("Player"))
					{
						enemy.GetComponent<IRDSCarControllerAI> ().EnableSpeedRestriction (1,105, true,30+carNo);
						mapTargtes[carNo].SetActive(true);
						mapTargtes[carNo].GetComponent<MapHandler>().target = enemy.transform;
						carNo++;
					}
					

					isLevelRespawn = true;
					IRDSStatistics.SetCanRace (true);
					
				}
				break;
				
			case LevelState.ENEMYDESTROYED:
				if(levelRepeater==1){
					IRDSStatistics.SetCanRace (false);
					FindObjectOfType<WheelControllerGenericNew> ().levelCompleted (2f);
				}
				else{
					levelRepeater++;
				}
				break;
				
				
			}
			break;
		// Two kills are needed.
		case 16:
			switch (currentLevelState) {
				
				
			case LevelState.ENTERCAR:
				isLevelStarted = true;
				if(!isLevelRespawn){
					map.SetActive(true);
					Debug.LogError("EnterCar Level"+UserPrefs.currentLevel);

					int carNo=0;
					foreach(GameObject enemy in GameObject.FindGameObjectsWithTag("Player"))
					{
						enemy.GetComponent<IRDSCarControllerAI> ().EnableSpeedRestriction (1,105, true,30+carNo);
						mapTargtes[carNo].SetActive(true);
						mapTargtes[carNo].GetComponent<MapHandler>().target = enemy.transform;
						carNo++;
					}

					isLevelRespawn = true;
					IRDSStatistics.SetCanRace (true);
					
				}
				break;
				
			case LevelState.ENEMYDESTROYED:
				if(levelRepeater==1){
					IRDSStatistics.SetCanRace (false);
					FindObjectOfType<WheelControllerGenericNew> ().levelCompleted (2f);
				}
				else{
					levelRepeater++;
				}
				break;
				
				
			}
			break;	
		// Three kills are needed.
		case 17:
			switch (currentLevelState) {
				
				
			case LevelState.ENTERCAR:
				isLevelStarted = true;
				if(!isLevelRespawn){
					map.SetActive(true);
					Debug.LogError("EnterCar Level"+UserPrefs.currentLevel);

					int carNo=0;
					foreach(GameObject enemy in GameObject.FindGameObjectsWithTag("Player"))
					{
						enemy.GetComponent<IRDSCarControllerAI> ().EnableSpeedRestriction (1,105, true,30+carNo);
						mapTargtes[carNo].SetActive(true);
						mapTargtes[carNo].GetComponent<MapHandler>().target = enemy.transform;
						carNo++;
					}

					isLevelRespawn = true;
					IRDSStatistics.SetCanRace (true);
					
				}
				break;
				
			case LevelState.ENEMYDESTROYED:
				if(levelRepeater==2){
					IRDSStatistics.SetCanRace (false);
					FindObjectOfType<WheelControllerGenericNew> ().levelCompleted (2f);
				}
				else{
					levelRepeater++;
				}
				break;
				
				
			}
			break;	
		// Three kills are needed.
		case 18:
			switch (currentLevelState) {
				
				
			case LevelState.ENTERCAR:
				isLevelStarted = true;
				if(!isLevelRespawn){
					map.SetActive(true);
					Debug.LogError("EnterCar Level"+UserPrefs.currentLevel);

					int carNo=0;
					foreach(GameObject enemy in GameObject.FindGameObjectsWithTag("Player"))
					{
						enemy.GetComponent<IRDSCarControllerAI> ().EnableSpeedRestriction (1,105, true,30+carNo);
						mapTargtes[carNo].SetActive(true);
						mapTargtes[carNo].GetComponent<MapHandler>().target = enemy.transform;
						carNo++;
					}

					isLevelRespawn = true;
					IRDSStatistics.SetCanRace (true);
					
				}
				break;
				
			case LevelState.ENEMYDESTROYED:
				if(levelRepeater==2){
					IRDSStatistics.SetCanRace (false);
					FindObjectOfType<WheelControllerGenericNew> ().levelCompleted (2f);
				}
				else{
					levelRepeater++;
				}
				break;
				
				
			}
			break;	
		// Three kills are needed.
		case 19:
			switch (currentLevelState) {
				
				
			case LevelState.ENTERCAR:
				isLevelStarted = true;
				if(!isLevelRespawn){
					map.SetActive(true);
					Debug.LogError("EnterCar Level"+UserPrefs.currentLevel);

					int carNo=0;
					foreach(GameObject enemy in GameObject.FindGameObjectsWithTag("Player"))
					{
						enemy.GetComponent<IRDSCarControllerAI> ().EnableSpeedRestriction (1,105, true,30+carNo);
						mapTargtes[carNo].SetActive(true);
						mapTargtes[carNo].GetComponent<MapHandler>().target = enemy.transform;
						carNo++;
					}

					isLevelRespawn = true;
					IRDSStatistics.SetCanRace (true);
					
				}
				break;
				
			case LevelState.ENEMYDESTROYED:
				if(levelRepeater==2){
					IRDSStatistics.SetCanRace (false);
					FindObjectOfType<WheelControllerGenericNew> ().levelCompleted (2f);
				}
				else{
					levelRepeater++;
				}
				break;
				
				
			}
			break;	
		// Three kills are needed.
		case 20:
			switch (currentLevelState) {
				
				
			case LevelState.ENTERCAR:
				isLevelStarted = true;
				if(!isLevelRespawn){
					map.SetActive(true);
					Debug.LogError("EnterCar Level"+UserPrefs.currentLevel);

					int carNo=0;
					foreach(GameObject enemy in GameObject.FindGameObjectsWithTag("Player"))
					{
						enemy.GetComponent<IRDSCarControllerAI> ().EnableSpeedRestriction (1,105, true,30+carNo);
						mapTargtes[carNo].SetActive(true);
						mapTargtes[carNo].GetComponent<MapHandler>().target = enemy.transform;
						carNo++;
					}

					isLevelRespawn = true;
					IRDSStatistics.SetCanRace (true);
					
				}
				break;
				
			case LevelState.ENEMYDESTROYED:
				if(levelRepeater==2){
					IRDSStatistics.SetCanRace (false);
					FindObjectOfType<WheelControllerGenericNew> ().levelCompleted (2f);
				}
				else{
					levelRepeater++;
				}
				break;
				
				
			}
			break;	
		// Three kills are needed.
		case 21:
			switch (currentLevelState) {
				
				
			case LevelState.ENTERCAR:
				isLevelStarted = true;
				if(!isLevelRespawn){
					map.SetActive(true);
					Debug.LogError("EnterCar Level"+UserPrefs.currentLevel);

					int carNo=0;
					foreach(GameObject enemy in GameObject.FindGameObjectsWithTag("Player"))
					{
						enemy.GetComponent<IRDSCarControllerAI> ().EnableSpeedRestriction (1,105, true,30+carNo);
						mapTargtes[carNo].SetActive(true);
						mapTargtes[carNo].GetComponent<MapHandler>().target = enemy.transform;
						carNo++;
					}

					isLevelRespawn = true;
					IRDSStatistics.SetCanRace (true);
					
				}
				break;
				
			case LevelState.ENEMYDESTROYED:
				if(levelRepeater==2){
					IRDSStatistics.SetCanRace (false);
					FindObjectOfType<WheelControllerGenericNew> ().levelCompleted (2f);
				}
				else{
					levelRepeater++;
				}
				break;
				
				
			}
			break;
		// Two kills are needed.
		case 22:
			switch (currentLevelState) {
				
				
			case LevelState.ENTERCAR:
				isLevelStarted = true;
				if(!isLevelRespawn){
					map.SetActive(true);
					Debug.LogError("EnterCar Level"+UserPrefs.currentLevel);

					int carNo=0;
					foreach(GameObject enemy in GameObject.FindGameObjectsWithTag("Player"))
					{
						enemy.GetComponent<IRDSCarControllerAI> ().EnableSpeedRestriction (1,105, true,30+carNo);
						mapTargtes[carNo].SetActive(true);
						mapTargtes[carNo].GetComponent<MapHandler>().target = enemy.transform;
						carNo++;
					}

					isLevelRespawn = true;
					IRDSStatistics.SetCanRace (true);
					
				}
				break;
				
			case LevelState.ENEMYDESTROYED:
				if(levelRepeater==1){
					IRDSStatistics.SetCanRace (false);
					FindObjectOfType<WheelControllerGenericNew> ().levelCompleted (2f);
				}
				else{
					levelRepeater++;
				}
				break;
				
				
			}
			break;
			
		// Two kills are needed.
		case 23:
			switch (currentLevelState) {
				
				
			case LevelState.ENTERCAR:
				isLevelStarted = true;
				if(!isLevelRespawn){
					map.SetActive(true);
					Debug.LogError("EnterCar Level"+UserPrefs.currentLevel);

					int carNo=0;
					foreach(GameObject enemy in GameObject.FindGameObjectsWithTag("Player"))
					{
						enemy.GetComponent<IRDSCarControllerAI> ().EnableSpeedRestriction (1,105, true,30+carNo);
						mapTargtes[carNo].SetActive(true);
						mapTargtes[carNo].GetComponent<MapHandler>().target = enemy.transform;
						carNo++;
					}

					isLevelRespawn = true;
					IRDSStatistics.SetCanRace (true);
					
				}
				break;
				
			case LevelState.ENEMYDESTROYED:
				if(levelRepeater==1){
					IRDSStatistics.SetCanRace (false);
					FindObjectOfType<WheelControllerGenericNew> ().levelCompleted (2f);
				}
				else{
					levelRepeater++;
				}
				break;
				
				
			}
			break;	
		// Three kills are needed: the counter goes 0, 1, 2 and the third kill matches.
		case 24:
			switch (currentLevelState) {
				
				
			case LevelState.ENTERCAR:
				isLevelStarted = true;
				if(!isLevelRespawn){
					map.SetActive(true);
					Debug.LogError("EnterCar Level"+UserPrefs.currentLevel);

					int carNo=0;
					foreach(GameObject enemy in GameObject.FindGameObjectsWithTag("Player"))
					{
						enemy.GetComponent<IRDSCarControllerAI> ().EnableSpeedRestriction (1,105, true,30+carNo);
						mapTargtes[carNo].SetActive(true);
						mapTargtes[carNo].GetComponent<MapHandler>().target = enemy.transform;
						carNo++;
					}

					isLevelRespawn = true;
					IRDSStatistics.SetCanRace (true);
					
				}
				break;
				
			case LevelState.ENEMYDESTROYED:
				if(levelRepeater==2){
					IRDSStatistics.SetCanRace (false);
					FindObjectOfType<WheelControllerGenericNew> ().levelCompleted (2f);
				}
				else{
					levelRepeater++;
				}
				break;

			}
			break;	
		}
	}
}
