/*
 * Drives race levels end to end: each test starts a level through the Play helpers (Race, Chase or
 * Menus), advances the game with the returned EngineHost through Step, Run, Tap or Tilt, calls HUD
 * handlers or fakes collisions, then asserts on static game state such as UserPrefs,
 * IRDSStatistics, HUDMenuEventListner and LevelHandler.Instance. Most checked values are static,
 * so each test reads them right after its own setup instead of relying on defaults. Several tests
 * start a new level partway through by calling Play again and reassigning host, and later asserts
 * then refer to that new scene.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using State = GameManager.GameState;

public class RaceTests
{
	[Fact]
	public void LevelSetup ()
	{
		// The race start is wrapped so the text it logs can be searched for the level-start event
		// below.
		string log = Play.Output (() => Play.Race (3));
		LevelHandler level = LevelHandler.Instance;
		// levelsArray is zero-based, so level 3 is index 2, and it is the only one of the 24
		// entries left active.
		for (int i = 0; i < 24; i++)
			Assert.Equal (i == 2, level.levelsArray [i].gameObject.activeSelf);
		Assert.Equal (120, LevelHandler.thiefCarHealth);
		Assert.Equal (2.5f, LevelHandler.PoliceCar_OnOpponentCollisionImpact);
		Assert.Contains ("Start outdoor:LevelStart:Level3", log);
		// The scene object name follows the same zero-based index, so level 3 finds iRds_Level2.
		Assert.NotNull (GameObject.Find ("iRds_Level2"));
		// The single thief starts at the level's thiefCarHealth of 120.
		Assert.Equal (120, Play.Thieves.Single ().GetComponent<EnemyHealth> ().thiefCarCurrentHealth);
		Assert.False (level.map.activeSelf);
	}

	[Fact]
	public void LevelObjectives ()
	{
		// Level 4 is a two-thief level (kills[3] is 2 in the table below), so both thieves and
		// both map targets are checked.
		EngineHost host = Play.Chase (4);
		GameObject[] thieves = Play.Thieves;
		LevelHandler level = LevelHandler.Instance;
		Assert.True (IRDSStatistics.canRace);
		for (int i = 0; i < 2; i++) {
			// Each thief gets exactly one restriction, and its last value differs per thief: 26
			// for the first, 27 for the second.
			Assert.Equal ((0f, 113f, true, 26f + i), thieves [i].GetComponent<IRDSCarControllerAI> ().speedRestrictions.Single ());
			Assert.True (level.mapTargtes [i].activeSelf);
			Assert.Same (thieves [i].transform, level.mapTargtes [i].GetComponent<MapHandler> ().target);
		}
		// An impact of 500 is far above the thief's health, so one hit destroys it; with one thief
		// left the game stays in GAMEPLAY and shows the one-more-left hint.
		Play.Hit (thieves [0], 500);
		host.Run (8);
		Assert.Equal (State.GAMEPLAY, Play.State);
		Assert.Equal ("Well done. Just One more left.", Play.Label (Play.Hud.tutorialPanel));
		Play.Hit (thieves [1], 500);
		host.Run (8);
		Assert.Equal (State.LEVELCOMPLETE, Play.State);
	}

	[Fact]
	public void EachLevelCompletesAtItsOwnKillCount ()
	{
		// Expected thief count per level, indexed by level minus one; level 1 is the controls
		// tutorial and is skipped by the loop. For example level 8 reads kills[7], which is 3.
		int[] kills = { 1, 1, 1, 2, 1, 2, 2, 3, 1, 3, 3, 2, 2, 1, 2, 2, 3, 3, 3, 3, 3, 2, 2, 3 };
		for (int level = 2; level <= 24; level++) {
			Play.Chase (level);
			Assert.Equal (kills [level - 1], Play.Thieves.Length);
			for (int kill = 1; kill <= kills [level - 1]; kill++) {
				Assert.False (WheelControllerGenericNew.isLevelFinished, "level " + level + " kill " + kill);
				// Each ENEMYDESTROYED report counts as one kill, so isLevelFinished must stay
				// false until the last thief of the level is reported.
				LevelHandler.Instance.SetCurrentLevelState (LevelHandler.LevelState.ENEMYDESTROYED);
			}
			Assert.True (WheelControllerGenericNew.isLevelFinished, "level " + level);
			// Finishing the level also stops racing.
			Assert.False (IRDSStatistics.canRace);
		}
	}

	[Fact]
	public void Level1ControlsTutorial ()
	{
		EngineHost host = Play.Race (1);
		HUDMenuEventListner hud = Play.Hud;
		Assert.False (hud.accForward.activeSelf);
		// Prompts in the order they must appear; each entry holds the expected tutorial step, its
		// text, the button that must be visible and the handler that answers it.
		var prompts = new (LevelHandler.TutorialProgress step, string text, GameObject button, Action press)[] {
			(LevelHandler.TutorialProgress.PRESSACCLERATOR, "Press Accelerator button to move forward.", hud.accForward, () => hud.onPressAccelerateForward (true)),
			(LevelHandler.TutorialProgress.TURNLEFT, "Press Left steer and Accelerator buttons to turn left.", hud.leftBtn, () => hud.onPressTurnLeft (true)),
			(LevelHandler.TutorialProgress.TURNRIGHT, "Press Right steer and Accelerator buttons to turn right.", hud.rightBtn, () => hud.onPressTurnRight (true)),
			(LevelHandler.TutorialProgress.PRESSBRAKE, "Press Brake button to stop.", hud.brakeBtn, () => hud.onPressBrake (true))
		};
		foreach (var prompt in prompts) {
			// Frames are stepped until the next prompt shows, capped at 1000 so a prompt that
			// never appears fails the asserts instead of hanging.
			for (int i = 0; i < 1000 && !HUDMenuEventListner.isControlsTutorialShown; i++)
				host.Step ();
			Assert.Equal (prompt.step, LevelHandler.Instance.GetCurrentTutorialState ());
			Assert.Equal (prompt.text, Play.Label (hud.controlsTutorialPanel));
			Assert.True (prompt.button.activeSelf);
			Assert.False (IRDSStatistics.canRace);
			prompt.press ();
			// Answering a prompt hides its panel, and the game runs at normal speed again.
			Assert.False (hud.controlsTutorialPanel.activeSelf);
			Assert.Equal (1, Time.timeScale);
		}
		// After all four prompts are answered, the tutorial is over and racing and the map camera
		// are enabled.
		Assert.Equal (LevelHandler.TutorialProgress.NONE, LevelHandler.Instance.GetCurrentTutorialState ());
		Assert.True (IRDSStatistics.canRace);
		Assert.True (LevelHandler.Instance.mapCamera.enabled);
		// The level 1 thief gets a last restriction value of 6, against 26 and 27 in level 4.
		Assert.Equal ((0f, 113f, true, 6f), Play.Thieves [0].GetComponent<IRDSCarControllerAI> ().speedRestrictions.Single ());
		host.Run (4.5f);
		Assert.Equal ("Follow the car using the map and destroy it by hitting.", Play.Label (hud.tutorialPanel));
	}

	[Fact]
	public void HudDriving ()
	{
		EngineHost host = Play.Chase (2);
		HUDMenuEventListner hud = Play.Hud;
		// The press counter is static, so its starting value is captured and only the change is
		// checked.
		float accel = HUDMenuEventListner.accelPressedTime;
		hud.onPressTurnLeft (true);
		hud.onPressAccelerateForward (true);
		host.Run (0.04f);
		Assert.Equal (-1f, HUDMenuEventListner.steerPressedTime);
		// Over the 0.04 s run, a left turn reads as -1 steering and the accelerator counter grows
		// by exactly 1.
		Assert.Equal (accel + 1, HUDMenuEventListner.accelPressedTime);
		hud.onReleaseTurnLeft ();
		hud.onReleaseAccelerateForward ();
		hud.onPressAccelerateBack (true);
		host.Step ();
		// After both releases, steering and acceleration read 0 while reverse reads 0.5.
		Assert.Equal (0f, HUDMenuEventListner.steerPressedTime);
		Assert.Equal (0f, HUDMenuEventListner.accelPressedTime);
		Assert.Equal (0.5f, HUDMenuEventListner.reversePressedTime);
		hud.onReleaseAccelerateBack ();
		hud.onPressBrake (true);
		Assert.True (HUDMenuEventListner.isBrakePressed);

		Rigidbody car = Play.Car.GetComponent<Rigidbody> ();
		hud.onPressBoost (true);
		host.Run (0.1f);
		// Over the 0.1 s boost the fill drops by five subtraction steps from full, and the car
		// moves forward at 0.5.
		Assert.Equal (1 - 5 * UserPrefs.BoostSubtractionSpeed, hud.boostSprite.fillAmount, 4);
		Assert.Equal (0.5f, car.velocity.z, 4);
		Assert.True (Camera.main.GetComponent<MotionBlur> ().enabled);
		hud.onReleaseBoost ();
		Assert.False (Camera.main.GetComponent<MotionBlur> ().enabled);

		hud.onClickCameraButton ();
		hud.onPressRespawn (true);
		// The camera button and the respawn button each reach the vehicle camera exactly once.
		Assert.Equal (1, Camera.main.GetComponent<VehicleCamera> ().toggles);
		Assert.Equal (1, Camera.main.GetComponent<VehicleCamera> ().resets);
		// Boost is held on purpose before pausing, so the restart below has a held boost to
		// release.
		hud.onPressBoost (true);
		hud.onClickPauseButton ();
		host.Step ();
		Assert.Equal (State.PAUSED, Play.State);
		Assert.Equal (0, Time.timeScale);
		Assert.NotNull (Play.Find<PauseMenuEventListnerNew> ());

		// The boost held when the race restarts is let go.
		Play.Find<PauseMenuEventListnerNew> ().onClickRestart ();
		host.Run (0.1f);
		Assert.Equal (1, Play.Hud.boostSprite.fillAmount);
	}

	[Fact]
	public void SteeringComesFromTheChosenControls ()
	{
		EngineHost host = Play.Menus ();
		// A factor of 0 selects the on-screen steering wheel; it is set before the race so the HUD
		// is built with it.
		UserPrefs.accelerometerFactor = 0;
		Play.Race (host, 2);
		HUDMenuEventListner hud = Play.Hud;
		Assert.True (hud.steeringWheel.gameObject.activeSelf);
		Assert.False (hud.leftSteerBtn.activeSelf);
		hud.steeringWheel.input = 0.3f;
		host.Step ();
		Assert.Equal (0.3f, HUDMenuEventListner.steerPressedTime);
		UserPrefs.accelerometerFactor = 1;
		// With factor 1, a tilt of 0.3 gives 0.45 steering, and a smaller tilt of 0.1 gives none
		// at all.
		host.Tilt (new Vector3 (0.3f, 0, 0));
		host.Step ();
		Assert.Equal (0.45f, HUDMenuEventListner.steerPressedTime, 4);
		host.Tilt (new Vector3 (0.1f, 0, 0));
		host.Step ();
		Assert.Equal (0f, HUDMenuEventListner.steerPressedTime);
	}

	[Fact]
	public void AcceleratorGivesBackTheVolume ()
	{
		EngineHost host = Play.Chase (2);
		AudioSource music = GameObject.Find ("SoundManager").GetComponent<AudioSource> ();
		Assert.Equal (0.5f, music.volume);
		Play.Hud.onPressAccelerateForward (true);
		// Pressing the accelerator lowers the music from 0.5 to 0.275, and releasing it restores
		// 0.5.
		Assert.Equal (0.275f, music.volume, 4);
		Play.Hud.onReleaseAccelerateForward ();
		Assert.Equal (0.5f, music.volume, 4);
	}

	[Fact]
	public void LevelTimer ()
	{
		EngineHost host = Play.Chase (2);
		HUDMenuEventListner hud = Play.Hud;
		float time = hud.time;
		host.Run (1);
		// The clock counts down one unit per second, and the label shows it truncated to a whole
		// number.
		Assert.Equal (time - 1, hud.time, 2);
		Assert.Equal (((int)hud.time).ToString (), hud.timerLabel.text);
		Play.TimeOver (host);
		Assert.Equal (State.TIMEOVER, Play.State);
		Assert.Equal (0, Time.timeScale);
		Assert.NotNull (GameObject.FindGameObjectWithTag ("LevelOutOfFuel"));

		// The clock runs while the camera has no car yet.
		host = Play.Menus ();
		// The race is started by hand here so the camera target can be cleared before the clock is
		// checked.
		Play.Vehicles (host, 2).Play ();
		while (Play.Hud == null)
			host.Step ();
		Camera.main.GetComponent<VehicleCamera> ().target = null;
		host.Step ();
		time = Play.Hud.time;
		host.Run (1);
		Assert.Equal (time - 1, Play.Hud.time, 2);

		// A race restarted under a controls prompt starts with the clock running.
		host = Play.Race (1);
		while (!HUDMenuEventListner.isControlsTutorialShown)
			host.Step ();
		Play.Hud.onClickPauseButton ();
		host.Step ();
		Play.Find<PauseMenuEventListnerNew> ().onClickRestart ();
		host.Run (0.1f);
		time = Play.Hud.time;
		host.Run (1);
		Assert.Equal (time - 1, Play.Hud.time, 2);
	}

	[Fact]
	public void TimerHoldsOutsideGameplayAndUnderAHint ()
	{
		EngineHost host = Play.Chase (2);
		HUDMenuEventListner hud = Play.Hud;
		// Outside GAMEPLAY the clock must not move.
		GameManager.Instance.ChangeState (State.RATEUS);
		float time = hud.time;
		host.Run (1);
		Assert.Equal (time, hud.time);
		GameManager.Instance.ChangeState (State.GAMEPLAY);
		// An open hint also holds the clock, until its cross is clicked.
		hud.ShowTutorial ("hint", 0, false);
		host.Step ();
		time = hud.time;
		host.Run (1);
		Assert.Equal (time, hud.time);
		hud.OnClickTutorialCross ();
		host.Run (1);
		Assert.Equal (time - 1, hud.time, 2);
	}

	[Fact]
	public void Collisions ()
	{
		EngineHost host = Play.Chase (2);
		GameObject thief = Play.Thieves [0];
		EnemyHealth enemy = thief.GetComponent<EnemyHealth> ();
		Play.Hit (thief, 10);
		// A hit of 10 takes 12 from the thief (55 to 43) and 3 from the player (45 to 42), and the
		// thief's bar shows 43/55.
		Assert.Equal (55 - 12, enemy.thiefCarCurrentHealth);
		Assert.Equal (43f / 55, enemy.healthBar.fillAmount, 4);
		Assert.Equal (45 - 3, UserPrefs.health);
		// A building hit of 6 costs the player 2.5.
		Play.Hit (new GameObject ("Wall") { tag = "building" }, 6);
		Assert.Equal (42 - 2.5f, UserPrefs.health);
		// This hit is large enough to destroy the thief, which turns on its spin, attaches an
		// explosion and reports ENEMYDESTROYED.
		Play.Hit (thief, 50);
		Assert.True (enemy.isDestroyed);
		Assert.True (thief.GetComponent<RotateEnemyCar> ().enabled);
		Assert.NotNull (thief.transform.FindChild ("explosion(Clone)"));
		Assert.Equal (LevelHandler.LevelState.ENEMYDESTROYED, LevelHandler.Instance.GetCurrentLevelState ());
		host.Run (8);
		Assert.Equal (State.LEVELCOMPLETE, Play.State);
		// Completing level 2 unlocks up to level 3.
		Assert.Equal (3, UserPrefs.unlockLevelsArrays [0]);

		// A fresh chase isolates the crash check from the completed level.
		host = Play.Chase (2);
		Play.Crash (host);
		Assert.Equal (State.CRASHED, Play.State);
		Assert.True (Play.Car.GetComponent<Rigidbody> ().isKinematic);
	}

	[Fact]
	public void DamageRules ()
	{
		EngineHost host = Play.Chase (2);
		GameObject wall = new GameObject ("Wall") { tag = "building" };
		GameObject thief = Play.Thieves [0];
		// A building hit of 4.9 does no damage to the player.
		Play.Hit (wall, 4.9f);
		Assert.Equal (45, UserPrefs.health);
		Play.Hit (thief, 4);
		Play.Hit (thief, 4);
		// Two quick hits of 4 cost the player 3 only once, while the thief loses 6 on each.
		Assert.Equal (42, UserPrefs.health);
		// After 2.1 s a light hit of 3 costs the player nothing but still takes 5 from the thief,
		// leaving 55 - 6 - 6 - 5 = 38.
		host.Run (2.1f);
		Play.Hit (thief, 3);
		Assert.Equal (42, UserPrefs.health);
		Assert.Equal (55 - 6 - 6 - 5, thief.GetComponent<EnemyHealth> ().thiefCarCurrentHealth);
	}

	[Fact]
	public void IntroCamera ()
	{
		EngineHost host = Play.Race (2);
		CamAnimationPoliceChase intro = Play.Find<CamAnimationPoliceChase> ();
		Rigidbody car = Play.Car.GetComponent<Rigidbody> ();
		host.Run (0.5f);
		// The intro turns on one camera point at a time: the first at 0.5 s, the second by 2.5 s.
		Assert.Equal (new[] { true, false, false, false }, Array.ConvertAll (intro.points, point => point.activeSelf));
		host.Run (2);
		Assert.Equal (new[] { false, true, false, false }, Array.ConvertAll (intro.points, point => point.activeSelf));
		Assert.True (car.isKinematic);
		Assert.False (IRDSStatistics.canRace);
		// A tap skips the intro, hides every point and hands control to the player with the map
		// shown.
		host.Tap ();
		host.Run (0.1f);
		Assert.False (intro.gameObject.activeSelf);
		Assert.All (intro.points, point => Assert.False (point.activeSelf));
		Assert.False (car.isKinematic);
		Assert.True (IRDSStatistics.canRace);
		Assert.True (LevelHandler.Instance.map.activeSelf);
	}

	[Fact]
	public void IntroOfLevel1CannotBeSkipped ()
	{
		EngineHost host = Play.Race (1);
		CamAnimationPoliceChase intro = Play.Find<CamAnimationPoliceChase> ();
		host.Run (0.5f);
		// In level 1 the tap is ignored; the intro plays out and leaves the level at ENTERCAR.
		host.Tap ();
		host.Run (0.1f);
		Assert.True (intro.gameObject.activeSelf);
		host.Run (8);
		Assert.False (intro.gameObject.activeSelf);
		Assert.Equal (LevelHandler.LevelState.ENTERCAR, LevelHandler.Instance.GetCurrentLevelState ());
	}

	[Fact]
	public void TutorialTrigger ()
	{
		Play.Race (1);
		CarHealthOnTutorial trigger = Play.Find<CarHealthOnTutorial> ();
		GameObject thief = Play.Thieves [0];
		// A collider that is not part of the thief leaves its health untouched.
		trigger.gameObject.SendMessage ("OnTriggerEnter", new GameObject ("Wheel").AddComponent<BoxCollider> ());
		Assert.Equal (0, thief.GetComponent<RacerControl> ().totalHealth);
		// Only the thief's Body collider sets its health to 5, and the trigger then disables
		// itself so it fires once.
		trigger.gameObject.SendMessage ("OnTriggerEnter", thief.transform.FindChild ("Body").GetComponent<Collider> ());
		Assert.Equal (5, thief.GetComponent<RacerControl> ().totalHealth);
		Assert.False (trigger.GetComponent<Collider> ().enabled);
	}

	[Fact]
	public void VehicleUpgradesAtRaceStart ()
	{
		EngineHost host = Play.Menus ();
		// currentVehicle is one-based here: vehicle 3 is unlocked and upgraded at index 2.
		UserPrefs.currentVehicle = 3;
		UserPrefs.vehicleUnlockArray [2] = true;
		VehicleClass.Vehicle vehicle = VehicleManager.vehicleArray [2];
		vehicle.healthCurrentUpgradeLevel = 2;
		vehicle.NOSCurrentUpgradeLevel = 4;
		vehicle.engineCurrentUpgradeLevel = 3;
		Play.Race (host, 2);
		// The upgrade levels set above yield health 110, damage 5, boost speeds of 0.001 and
		// engine power 110 once the race starts.
		Assert.Equal (110, UserPrefs.PoliceCarHealth);
		Assert.Equal (110, UserPrefs.health);
		Assert.Equal (5, UserPrefs.damageOnEnemy);
		Assert.Equal (0.001f, UserPrefs.BoostSubtractionSpeed);
		Assert.Equal (0.001f, UserPrefs.BoostAdditionSpeed);
		Assert.Equal (110, Play.Car.GetComponent<VehicleControl> ().carSetting.carPower);
	}

	[Fact]
	public void PoliceCar ()
	{
		EngineHost host = Play.Chase (2);
		GameObject car = Play.Car;
		Rigidbody body = car.GetComponent<Rigidbody> ();
		MeshRenderer mesh = new GameObject ("Body").AddComponent<MeshRenderer> ();
		mesh.transform.parent = car.transform;
		UserPrefs.respawnPosition = new Vector3 (5, 0, 7);
		WheelControllerGenericNew wheels = car.GetComponent<WheelControllerGenericNew> ();
		// Respawn moves the car to the stored position, freezes its body and hides its mesh.
		wheels.Respawn ();
		Assert.Equal (7, car.transform.position.z);
		Assert.True (body.isKinematic);
		Assert.False (mesh.enabled);
		// The mesh shows again by 0.3 s, but the body stays frozen until some point between 1.1 s
		// and 1.4 s after respawn.
		host.Run (0.3f);
		Assert.True (mesh.enabled);
		host.Run (0.8f);
		Assert.True (body.isKinematic);
		host.Run (0.3f);
		Assert.False (body.isKinematic);
		Assert.True (mesh.enabled);
		// Pausing brakes the car and constrains its body; unpausing clears both.
		wheels.RigidBodyPause (true);
		Assert.True (car.GetComponent<VehicleControl> ().brake);
		Assert.NotEqual (RigidbodyConstraints.None, body.constraints);
		wheels.RigidBodyPause (false);
		Assert.False (car.GetComponent<VehicleControl> ().brake);
		Assert.Equal (RigidbodyConstraints.None, body.constraints);
	}
}
