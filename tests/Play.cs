using System;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;

[assembly: Xunit.CollectionBehavior (DisableTestParallelization = true)]

// Starts the game as the example does and takes the player's paths into it.
static class Play
{
	// The menus scene after its first frame: the saved progress read and the main menu open.
	public static EngineHost Menus (string prefsFile = null)
	{
		EngineHost host = new EngineHost (prefsFile);
		// A new run of the game: no race going on.
		IRDSStatistics.SetCanRace (false);
		Scenes.Register (host);
		host.LoadLevel (0);
		host.Step ();
		return host;
	}

	// Play, the level's button, the booster panel and the vehicle's Play, up to the intro's start.
	public static EngineHost Race (int level)
	{
		return Race (Menus (), level);
	}

	public static EngineHost Race (EngineHost host, int level)
	{
		Vehicles (host, level).Play ();
		host.Run (0.1f);
		return host;
	}

	// Play, the level's button and the booster panel: the vehicle selection menu.
	public static VehicleMenuManager Vehicles (EngineHost host, int level = 1)
	{
		UserPrefs.unlockLevelsArrays [0] = Math.Max (level, UserPrefs.unlockLevelsArrays [0]);
		Find<MainMenuEventListner> ().Play ();
		host.Step ();
		GameObject.Find (level.ToString ()).SendMessage ("OnClick");
		host.Step ();
		GameObject.Find ("boosterPanel").SendMessage ("OnClick");
		host.Step ();
		return Find<VehicleMenuManager> ();
	}

	// The intro ends by itself and hands the car over: the chase begins.
	public static EngineHost Chase (int level)
	{
		EngineHost host = Race (level);
		host.Run (8.5f);
		return host;
	}

	// Rams the thieves until each is destroyed, then waits out the level-complete sequence.
	public static void Complete (EngineHost host)
	{
		foreach (GameObject thief in Thieves) {
			Hit (thief, 500);
			host.Run (8);
		}
	}

	// The clock runs out.
	public static void TimeOver (EngineHost host)
	{
		Hud.time = 0.1f;
		host.Run (0.2f);
	}

	// One last building hit wrecks the police car.
	public static void Crash (EngineHost host)
	{
		UserPrefs.health = 1;
		Hit (new GameObject ("Wall") { tag = "building" }, 6);
		host.Run (1.5f);
	}

	public static T Find<T> () where T : Object
	{
		return Object.FindObjectOfType<T> ();
	}

	public static GameManager.GameState State { get { return GameManager.Instance.GetCurrentGameState (); } }

	public static HUDMenuEventListner Hud { get { return Find<HUDMenuEventListner> (); } }

	public static GameObject Car { get { return GameObject.FindGameObjectWithTag ("Player2"); } }

	public static GameObject[] Thieves { get { return GameObject.FindGameObjectsWithTag ("Player"); } }

	// The host plays the physics: the police car runs into something at this speed.
	public static void Hit (GameObject other, float speed)
	{
		Car.SendMessage ("OnCollisionEnter", new Collision (other, new Vector3 (0, 0, speed)));
	}

	public static string Output (Action action)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		try {
			action ();
		} finally {
			Console.SetOut (console);
		}
		return output.ToString ();
	}

	public static string Label (GameObject panel)
	{
		return panel.transform.FindChild ("tutorialLabel").GetComponent<UILabel> ().text;
	}

	public static string Sprite (GameObject button)
	{
		return button.GetComponentInChildren<UISprite> ().spriteName;
	}
}
