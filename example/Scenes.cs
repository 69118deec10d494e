// The host's part: the game's two scenes, built in code (scene files are not written here).
using Prime31;
using UnityEngine;

public static class Scenes
{
	public static void Register (EngineHost host)
	{
		host.AddScene ("MenusScene", 0, BuildMenus);
		host.AddScene ("GameplayScene", 1, BuildGameplay);
	}

	static void BuildMenus ()
	{
		GameObject managers = new GameObject ("GameManager");
		managers.AddComponent<GameManager> ();
		managers.AddComponent<SubMenusManager> ();
		managers.AddComponent<MenuManager> ();
		managers.AddComponent<GAManager> ();
		GameObject sound = new GameObject ("SoundManager");
		sound.AddComponent<SoundManager> ();
		sound.AddComponent<AudioSource> ();
		// SocialManager keeps itself across loads: the scene's copy is built only while none exists.
		if (Object.FindObjectOfType<SocialManager> () == null)
			new GameObject ("SocialManager") { tag = "SocialManager" }.AddComponent<SocialManager> ();
		new GameObject ("TapjoyEventHandler").AddComponent<TapjoyEventHandler> ();
	}

	static void BuildGameplay ()
	{
		GameObject car = new GameObject ("PoliceCar") { tag = "Player2" };
		car.AddComponent<WheelControllerGenericNew> ();
		car.AddComponent<VehicleControl> ();
		// Held still until the intro hands the car over.
		car.AddComponent<Rigidbody> ().isKinematic = true;

		GameObject mainCamera = new GameObject ("MainCamera") { tag = "MainCamera" };
		mainCamera.AddComponent<Camera> ();
		mainCamera.AddComponent<VehicleCamera> ().target = car.transform;
		mainCamera.AddComponent<MotionBlur> ().enabled = false;

		GameObject thiefCamera = new GameObject ("ThiefCamera") { tag = "ThiefCamera" };
		thiefCamera.AddComponent<Camera> ();
		thiefCamera.AddComponent<CameraAnimation> ().enabled = false;
		thiefCamera.AddComponent<SmoothFollowThief> ();

		// The intro shows its points one after another.
		GameObject[] points = new GameObject[4];
		for (int i = 0; i < points.Length; i++) {
			points [i] = new GameObject ("Point" + (i + 1));
			points [i].SetActive (false);
		}
		new GameObject ("IntroCamera").AddComponent<CamAnimationPoliceChase> ().points = points;

		GameObject hud = new GameObject ("HUD") { tag = "Hud" };
		HUDMenuEventListner hudScript = hud.AddComponent<HUDMenuEventListner> ();

		// The popups hide and show the root of the MapHandler they find.
		GameObject map = new GameObject ("Map");
		GameObject[] targets = new GameObject[3];
		for (int i = 0; i < targets.Length; i++) {
			targets [i] = new GameObject ("MapTarget" + (i + 1));
			targets [i].transform.parent = map.transform;
			targets [i].AddComponent<MapHandler> ();
			targets [i].SetActive (false);
		}
		GameObject enemyStop = new GameObject ("EnemyStop") { tag = "EnemyStop" };
		enemyStop.transform.parent = map.transform;
		enemyStop.AddComponent<MapHandler> ();

		LevelHandler level = new GameObject ("LevelHandler").AddComponent<LevelHandler> ();
		level.mapTargtes = targets;
		level.map = map;
		level.mapCamera = new GameObject ("MapCamera").AddComponent<Camera> ();
		level.hud = hudScript;
	}
}
