// The host's part: starts the game and plays level 1 as a new player would, printing each state
// change and what the level-complete screen shows.
using System;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program
{
	public static void Main (string[] args)
	{
		EngineHost host = new EngineHost (args.Length > 0 ? args [0] : Path.Combine (AppContext.BaseDirectory, "PlayerPrefs.txt"));
		Scenes.Register (host);
		host.LoadLevel (0);
		// One frame lets the first scene's scripts run Start, and GameManager's Start reads the
		// saves and opens the main menu.
		host.Step ();
		TapjoyUnity.Tapjoy.Connect ();

		Object.FindObjectOfType<MainMenuEventListner> ().Play ();
		host.Step ();
		// Find sees only active objects, so the step before this gives the level selection time to
		// open.
		GameObject.Find ("1").SendMessage ("OnClick");
		host.Step ();
		GameObject.Find ("boosterPanel").SendMessage ("OnClick");
		host.Step ();
		Object.FindObjectOfType<VehicleMenuManager> ().Play ();
		host.Run (1);

		// The intro, then the four controls prompts of level 1.
		HUDMenuEventListner hud = Object.FindObjectOfType<HUDMenuEventListner> ();
		for (int prompt = 0; prompt < 4; prompt++) {
			while (!HUDMenuEventListner.isControlsTutorialShown)
				host.Step ();
			Console.WriteLine ("Prompt: " + hud.controlsTutorialPanel.transform.FindChild ("tutorialLabel").GetComponent<UILabel> ().text);
			// The answer is picked from LevelHandler's tutorial state, so the loop does not depend
			// on the order of the four prompts.
			switch (LevelHandler.Instance.GetCurrentTutorialState ()) {
			case LevelHandler.TutorialProgress.PRESSACCLERATOR:
				hud.onPressAccelerateForward (true);
				hud.onReleaseAccelerateForward ();
				break;
			case LevelHandler.TutorialProgress.TURNLEFT:
				hud.onPressTurnLeft (true);
				hud.onReleaseTurnLeft ();
				break;
			case LevelHandler.TutorialProgress.TURNRIGHT:
				hud.onPressTurnRight (true);
				hud.onReleaseTurnRight ();
				break;
			case LevelHandler.TutorialProgress.PRESSBRAKE:
				hud.onPressBrake (true);
				hud.onReleaseBrake ();
				break;
			}
		}
		while (!HUDMenuEventListner.isTutorialShown)
			host.Step ();
		Console.WriteLine ("Hint: " + hud.tutorialPanel.transform.FindChild ("tutorialLabel").GetComponent<UILabel> ().text);
		hud.OnClickTutorialCross ();

		// Hold the accelerator and ram the thief until it is destroyed.
		hud.onPressAccelerateForward (true);
		GameObject car = GameObject.FindGameObjectWithTag ("Player2");
		GameObject thief = GameObject.FindGameObjectWithTag ("Player");
		while (!thief.GetComponent<EnemyHealth> ().isDestroyed) {
			// The hit is sent by name every half second, because the stepped loop runs no physics
			// that could make contact.
			car.SendMessage ("OnCollisionEnter", new Collision (thief, new Vector3 (0, 0, 10)));
			host.Run (0.5f);
		}
		while (GameManager.Instance.GetCurrentGameState () != GameManager.GameState.LEVELCOMPLETE)
			host.Step ();
		// One more frame lets the scripts of the level-complete popup run their Start.
		host.Step ();

		LevelCompleteMenuLocalize screen = Object.FindObjectOfType<LevelCompleteMenuLocalize> ();
		Console.WriteLine ("Level complete: health " + screen.airTime.text + ", time " + screen.timeBonusCash.text + ", coins " + screen.levelCompleteCash.text);
		// Index 0 is level 1 and, for the unlocked levels, episode 1.
		Console.WriteLine ("Stars for level 1: " + UserPrefs.starsAgainstLevel [0] + ", total coins: " + UserPrefs.totalCoins + ", levels unlocked: " + UserPrefs.unlockLevelsArrays [0]);
	}
}
