/*
 * Plays races from Play.Chase and checks the popups that open over them and at their end: pause
 * menus, running out of time and its offers, skipping a level, crashing, finishing with stars and
 * cash, rating, tweeting and unlocking an episode. A test calls a popup's button handler, then
 * host.Step so the state change reaches the scene, and checks the game state, the coins and levels
 * in UserPrefs, the saved keys and which listener objects exist. Billing answers unpaid unless
 * switched with AnswerPaid(true), and each switch is undone in a finally. Two tests pass a
 * temporary preferences file to Play.Menus to show progress being saved and then read back by a
 * new host.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using State = GameManager.GameState;

public class PopupTests
{
	/// <summary>
	/// While a popup is open the HUD object is inactive, and Play.Hud searches with
	/// FindObjectOfType, which skips inactive objects. This property reaches the HUD through
	/// SubMenusManager instead.
	/// </summary>
	static HUDMenuEventListner HiddenHud { get { return SubMenusManager.Instance.hud.GetComponent<HUDMenuEventListner> (); } }

	[Fact]
	public void PauseMenu ()
	{
		EngineHost host = Play.Chase (2);
		// Pausing mutes the audio listener and hides the HUD.
		Play.Hud.onClickPauseButton ();
		host.Step ();
		PauseMenuEventListnerNew pause = Play.Find<PauseMenuEventListnerNew> ();
		Assert.Equal ("02", pause.vehicleSprite.spriteName);
		Assert.Equal (0, AudioListener.volume);
		Assert.False (SubMenusManager.Instance.hud.activeSelf);
		// Tilt sets the accelerometer factor to 1 and swaps both control sprites. The first sound
		// toggle saves isSound as 0, and the second turns sound back on before resuming.
		pause.ChangeControlToTilt ();
		Assert.Equal (1, UserPrefs.accelerometerFactor);
		Assert.Equal ("tilt-active", Play.Sprite (pause.tiltControl));
		Assert.Equal ("touch-deactive", Play.Sprite (pause.touchControl));
		pause.ToggleSound ();
		Assert.False (UserPrefs.isSound);
		Assert.Equal ("sound-off", Play.Sprite (pause.soundBtn));
		Assert.Equal (0, PlayerPrefs.GetInt ("isSound", 1));
		pause.ToggleSound ();
		// Resume restores the time scale and the volume to 1 and brings back the HUD.
		pause.onClickResume ();
		host.Step ();
		Assert.Equal (State.GAMEPLAY, Play.State);
		Assert.Equal (1, Time.timeScale);
		Assert.Equal (1, AudioListener.volume);
		Assert.True (SubMenusManager.Instance.hud.activeSelf);
		Assert.Null (Play.Find<PauseMenuEventListnerNew> ());

		Play.Hud.onClickPauseButton ();
		host.Step ();
		// Restart stays in gameplay and replays the camera's intro animation.
		Play.Find<PauseMenuEventListnerNew> ().onClickRestart ();
		host.Step ();
		Assert.Equal (State.GAMEPLAY, Play.State);
		Assert.True (Play.Find<CamAnimationPoliceChase> ().gameObject.activeSelf);
		Play.Hud.onClickPauseButton ();
		host.Step ();
		// Exit loads scene 0, the menus, and opens them at the vehicle menu.
		Play.Find<PauseMenuEventListnerNew> ().onClickExit ();
		host.Step ();
		Assert.Equal (0, Application.loadedLevel);
		Assert.Equal (State.VEHICLESELECTIONMENU, Play.State);
		Assert.NotNull (Play.Find<VehicleMenuManager> ());
	}

	// No state opens the older pause menu: it is put over the race in the new one's place.
	static PauseMenuEventListner OpenOlderPauseMenu (EngineHost host)
	{
		Play.Hud.onClickPauseButton ();
		host.Step ();
		// The new pause menu is removed before the older one is added, so only one pause listener
		// is in the scene.
		Object.Destroy (Play.Find<PauseMenuEventListnerNew> ().gameObject);
		host.Step ();
		PauseMenuEventListner pause = new GameObject ("PauseMenu").AddComponent<PauseMenuEventListner> ();
		host.Step ();
		return pause;
	}

	[Fact]
	public void OlderPauseMenu ()
	{
		EngineHost host = Play.Chase (2);
		PauseMenuEventListner pause = OpenOlderPauseMenu (host);
		// The older menu mutes by clearing UserPrefs.isSound. Resume sets it again, along with the
		// gameplay state and a time scale of 1.
		Assert.False (UserPrefs.isSound);
		Assert.False (SubMenusManager.Instance.hud.activeSelf);
		pause.onClickResume ();
		Assert.True (UserPrefs.isSound);
		Assert.Equal (State.GAMEPLAY, Play.State);
		Assert.Equal (1, Time.timeScale);
		// The HUD comes back only once the menu's object is destroyed and a frame has run.
		Object.Destroy (pause.gameObject);
		host.Step ();
		Assert.True (SubMenusManager.Instance.hud.activeSelf);

		// Restart puts up the FakeLoading object at once, and after a frame the game is back in
		// gameplay with the intro playing.
		OpenOlderPauseMenu (host).onClickRestart ();
		Assert.True (UserPrefs.isSound);
		Assert.NotNull (GameObject.Find ("FakeLoading"));
		host.Step ();
		Assert.Equal (State.GAMEPLAY, Play.State);
		Assert.True (Play.Find<CamAnimationPoliceChase> ().gameObject.activeSelf);
		host.Run (0.1f);
		OpenOlderPauseMenu (host).onClickExit ();
		host.Step ();
		Assert.Equal (0, Application.loadedLevel);
		Assert.Equal (State.VEHICLESELECTIONMENU, Play.State);
	}

	[Fact]
	public void OutOfTime ()
	{
		EngineHost host = Play.Chase (2);
		UserPrefs.totalCoins = 6000;
		// Three rounds of running out, each taking another offer: 45 seconds for 2000, then 90 for
		// 3000, then 90 for 500. That takes the 6000 coins to 4000, then 1000, then 500.
		float[] offers = { 45, 90, 90 };
		int[] prices = { 2000, 3000, 500 };
		for (int offer = 0; offer < 3; offer++) {
			// While the popup is up, the map is hidden and the audio muted. The clock is read from
			// HiddenHud because the HUD is inactive.
			Play.TimeOver (host);
			OutOfTimeEventListner popup = Play.Find<OutOfTimeEventListner> ();
			Assert.False (LevelHandler.Instance.map.activeSelf);
			Assert.Equal (0, AudioListener.volume);
			float time = HiddenHud.time;
			int coins = UserPrefs.totalCoins;
			if (offer == 0)
				popup.btnFuel25Clicked ();
			else if (offer == 1)
				popup.btnFuel50Clicked ();
			else
				popup.btnFuel75Clicked ();
			host.Step ();
			// Each offer takes its price, adds its seconds to the clock to within one decimal,
			// returns to gameplay, closes the popup and brings back the map and the sound.
			Assert.Equal (coins - prices [offer], UserPrefs.totalCoins);
			Assert.Equal (time + offers [offer], Play.Hud.time, 1);
			Assert.Equal (State.GAMEPLAY, Play.State);
			Assert.Null (Play.Find<OutOfTimeEventListner> ());
			Assert.True (LevelHandler.Instance.map.activeSelf);
			Assert.Equal (1, AudioListener.volume);
		}
		Assert.Equal (500, UserPrefs.totalCoins);
		// With one coin short of the 500 offer, an error shows, no coins are taken and the state
		// stays TIMEOVER.
		UserPrefs.totalCoins = 499;
		Play.TimeOver (host);
		Play.Find<OutOfTimeEventListner> ().btnFuel75Clicked ();
		host.Step ();
		Assert.Equal ("You do not have enough coins!", Play.Find<ErrorMsgController> ().msgLabel.text);
		Assert.Equal (499, UserPrefs.totalCoins);
		Assert.Equal (State.TIMEOVER, Play.State);

		// Restart from the popup resumes time and the intro. Running 8.5 seconds lets the intro
		// end, as in Play.Chase, before the clock runs out again.
		Play.Find<OutOfTimeEventListner> ().btnRestartClicked ();
		host.Step ();
		Assert.Equal (State.GAMEPLAY, Play.State);
		Assert.Equal (1, Time.timeScale);
		Assert.True (Play.Find<CamAnimationPoliceChase> ().gameObject.activeSelf);
		host.Run (8.5f);
		Play.TimeOver (host);
		Play.Find<OutOfTimeEventListner> ().btnHomeClicked ();
		host.Step ();
		Assert.Equal (0, Application.loadedLevel);
		Assert.Equal (State.VEHICLESELECTIONMENU, Play.State);

		// The last level's popup stays, without its skip button.
		host = Play.Chase (24);
		Play.TimeOver (host);
		Assert.False (Play.Find<OutOfTimeEventListner> ().skipBtn.activeSelf);
	}

	[Fact]
	public void SkipLevel ()
	{
		EngineHost host = Play.Chase (2);
		Play.TimeOver (host);
		// Skip replaces the out-of-time popup with the skip popup, which prices the skip at 500.
		// No brings the out-of-time popup back.
		Play.Find<OutOfTimeEventListner> ().btnSkipClicked ();
		host.Step ();
		Assert.Equal (State.LEVELSKIP, Play.State);
		Assert.Null (Play.Find<OutOfTimeEventListner> ());
		SkipLevelMenuListenerNew skip = Play.Find<SkipLevelMenuListenerNew> ();
		Assert.Equal ("500", skip.coinslbl.text);
		skip.onClickNo ();
		host.Step ();
		Assert.Null (Play.Find<SkipLevelMenuListenerNew> ());
		Assert.NotNull (Play.Find<OutOfTimeEventListner> ());

		// With 499, one coin short, skipping shows an error. Clicking the error closes it and
		// returns to the out-of-time popup with the coins untouched.
		UserPrefs.totalCoins = 499;
		Play.Find<OutOfTimeEventListner> ().btnSkipClicked ();
		host.Step ();
		Play.Find<SkipLevelMenuListenerNew> ().onClickSkip ();
		host.Step ();
		Assert.Equal ("You do not have enough coins!", Play.Find<ErrorMsgController> ().msgLabel.text);
		Play.Find<ErrorMsgController> ().gameObject.SendMessage ("OnClick");
		host.Step ();
		Assert.Null (Play.Find<ErrorMsgController> ());
		Assert.NotNull (Play.Find<OutOfTimeEventListner> ());
		Assert.Equal (499, UserPrefs.totalCoins);

		// With exactly 500, the skip spends it all, unlocks and selects level 3, saves
		// currentLevel and returns to the level selection in scene 0.
		UserPrefs.totalCoins = 500;
		Play.Find<OutOfTimeEventListner> ().btnSkipClicked ();
		host.Step ();
		Play.Find<SkipLevelMenuListenerNew> ().onClickSkip ();
		host.Step ();
		Assert.Equal (0, UserPrefs.totalCoins);
		Assert.Equal (3, UserPrefs.unlockLevelsArrays [0]);
		Assert.Equal (3, UserPrefs.currentLevel);
		Assert.Equal (3, PlayerPrefs.GetInt ("currentLevel", 0));
		Assert.Equal (0, Application.loadedLevel);
		Assert.Equal (State.LEVELSELECTIONMENU, Play.State);
		Assert.NotNull (Play.Find<LevelSelectionMenuManager> ());
	}

	[Fact]
	public void CoinChecksInTheRace ()
	{
		EngineHost host = Play.Chase (2);
		Play.TimeOver (host);
		// 1999 is one short of the 2000 price of the 45-second offer, so nothing is taken, even
		// without a frame.
		UserPrefs.totalCoins = 1999;
		Play.Find<OutOfTimeEventListner> ().btnFuel25Clicked ();
		Assert.Equal (1999, UserPrefs.totalCoins);
		// A refused skip keeps the unlock count at 2, the value Play.Vehicles set for level 2, and
		// closes the skip popup behind the error.
		UserPrefs.totalCoins = 499;
		Play.Find<OutOfTimeEventListner> ().btnSkipClicked ();
		host.Step ();
		Play.Find<SkipLevelMenuListenerNew> ().onClickSkip ();
		host.Step ();
		Assert.Equal (499, UserPrefs.totalCoins);
		Assert.Equal (2, UserPrefs.unlockLevelsArrays [0]);
		Assert.Equal ("You do not have enough coins!", Play.Find<ErrorMsgController> ().msgLabel.text);
		Assert.Null (Play.Find<SkipLevelMenuListenerNew> ());
	}

	[Fact]
	public void SkippingTheLastLevelStaysAt24 ()
	{
		EngineHost host = Play.Menus ();
		// With all 24 levels already open, skipping from level 20 leaves the unlock count at 24
		// and sets the current level to 24.
		UserPrefs.unlockLevelsArrays [0] = 24;
		Play.Race (host, 20);
		host.Run (8.5f);
		Play.TimeOver (host);
		UserPrefs.totalCoins = 500;
		Play.Find<OutOfTimeEventListner> ().btnSkipClicked ();
		host.Step ();
		Play.Find<SkipLevelMenuListenerNew> ().onClickSkip ();
		Assert.Equal (24, UserPrefs.unlockLevelsArrays [0]);
		Assert.Equal (24, UserPrefs.currentLevel);
	}

	[Fact]
	public void CrashMenu ()
	{
		EngineHost host = Play.Chase (2);
		// The crash runs inside Output to catch the level-fail line it logs for level 2. The crash
		// screen then hides both the map and the HUD.
		string log = Play.Output (() => Play.Crash (host));
		LevelCrashMenuLocalize crash = Play.Find<LevelCrashMenuLocalize> ();
		Assert.Contains ("Fail outdoor:LevelFail:Level2 0", log);
		Assert.False (LevelHandler.Instance.map.activeSelf);
		Assert.False (SubMenusManager.Instance.hud.activeSelf);
		// Retry passes through LOADING with the FakeLoading object. After 1.1 seconds that object
		// is gone, and gameplay and the intro resume.
		crash.bttnRetry ();
		host.Step ();
		Assert.Equal (State.LOADING, Play.State);
		Assert.NotNull (GameObject.Find ("FakeLoading"));
		host.Run (1.1f);
		Assert.Equal (State.GAMEPLAY, Play.State);
		Assert.Null (GameObject.Find ("FakeLoading"));
		Assert.True (Play.Find<CamAnimationPoliceChase> ().gameObject.activeSelf);
		host.Run (8.5f);
		// A second crash, after the intro has ended, followed by Continue returns to the vehicle
		// menu in scene 0.
		Play.Crash (host);
		Play.Find<LevelCrashMenuLocalize> ().bttnContinue ();
		host.Step ();
		Assert.Equal (0, Application.loadedLevel);
		Assert.Equal (State.VEHICLESELECTIONMENU, Play.State);
		Assert.NotNull (Play.Find<VehicleMenuManager> ());
	}

	[Fact]
	public void LevelComplete ()
	{
		EngineHost host = Play.Chase (2);
		// The ram that wrecks the thief costs 3.
		UserPrefs.health = 25.5f;
		// After the ram, 22.5 health is left, which the screen shows as 50 %.
		Play.Complete (host);
		LevelCompleteMenuLocalize screen = Play.Find<LevelCompleteMenuLocalize> ();
		// The fuel bonus is the whole seconds left as a percentage of 90, truncated, so 45 seconds
		// give 50. The level cash is 400 plus that bonus, and all of it goes to coins that started
		// at 0.
		int fuel = (int)((int)HiddenHud.time / 90f * 100);
		Assert.Equal ("50 % ", screen.airTime.text);
		Assert.Equal (fuel + " % ", screen.timeBonusCash.text);
		Assert.Equal ((400 + fuel).ToString (), screen.levelCompleteCash.text);
		Assert.Equal (400 + fuel, UserPrefs.totalCoins);
		// The three stars are kept at index 1, which is level 2, and saved as stars1. The current
		// level moves on to 3.
		Assert.Equal (3, UserPrefs.starsAgainstLevel [1]);
		Assert.Equal (3, PlayerPrefs.GetInt ("stars1", 0));
		Assert.Equal (3, UserPrefs.currentLevel);
		Assert.False (LevelHandler.Instance.map.activeSelf);

		// Opening and closing the tweet dialog returns to the same screen without paying the cash
		// a second time.
		screen.bttnTweetPressed ();
		host.Step ();
		Play.Find<Prime31.TweetDialogEventListner> ().OnClickClose ();
		host.Step ();
		screen = Play.Find<LevelCompleteMenuLocalize> ();
		Assert.Equal ("50 % ", screen.airTime.text);
		Assert.Equal ((400 + fuel).ToString (), screen.levelCompleteCash.text);
		Assert.Equal (400 + fuel, UserPrefs.totalCoins);
		Assert.Equal (3, UserPrefs.currentLevel);

		screen.bttnContinueClicked ();
		host.Step ();
		Assert.Equal (0, Application.loadedLevel);
		Assert.Equal (State.VEHICLESELECTIONMENU, Play.State);
	}

	[Theory]
	[InlineData (10f, 1)]
	[InlineData (30f, 2)]
	[InlineData (45f, 3)]
	public void StarBands (float health, int stars)
	{
		// About 30% of the time is left, and the ram costs 3 health.
		EngineHost host = Play.Chase (2);
		// Health of 10, 30 and 45 leaves 7, 27 and 42 after the ram, giving one, two and three
		// stars. The number of active star objects on the screen must match.
		UserPrefs.health = health;
		// 30 seconds left counts as 33 % of 90 under the truncated rule.
		Play.Hud.time = 30;
		Play.Complete (host);
		Assert.Equal (stars, UserPrefs.starsAgainstLevel [1]);
		Assert.Equal (stars, Array.FindAll (Play.Find<LevelCompleteMenuLocalize> ().stars, star => star.activeSelf).Length);
	}

	[Fact]
	public void ProgressRules ()
	{
		EngineHost host = Play.Menus ();
		// Level 2 is replayed with five levels open and three stars already saved. Finishing again
		// with little time left lowers neither the unlock count nor the stars.
		UserPrefs.unlockLevelsArrays [0] = 5;
		UserPrefs.starsAgainstLevel [1] = 3;
		Play.Race (host, 2);
		host.Run (8.5f);
		Play.Hud.time = 20;
		Play.Complete (host);
		Assert.Equal (5, UserPrefs.unlockLevelsArrays [0]);
		Assert.Equal (3, UserPrefs.starsAgainstLevel [1]);

		// Finishing level 24, the last level, keeps the current level at 24 and opens episode 2,
		// flagged as newly unlocked. The unlock count then reads 1.
		host = Play.Chase (24);
		Play.Complete (host);
		Assert.Equal (24, UserPrefs.currentLevel);
		Assert.Equal (1, UserPrefs.unlockLevelsArrays [0]);
		Assert.True (UserPrefs.episodeUnlockArray [1]);
		Assert.True (UserPrefs.isNewEpisodeUnlocked);
		Assert.Equal (2, UserPrefs.unlockedEpisodeNumber);
	}

	[Fact]
	public void ProgressIsReadBackWhenTheGameStarts ()
	{
		string file = Path.GetTempFileName ();
		try {
			// Each host built on the same file reads the saved progress when the menus start.
			// First, a win on level 2 is saved.
			EngineHost host = Play.Race (Play.Menus (file), 2);
			host.Run (8.5f);
			Play.Complete (host);
			host = Play.Menus (file);
			// Next come 1000 coins and a 500-coin engine upgrade on vehicle 1, reached through
			// level 3's vehicle menu.
			GameManager.Instance.AddCoins (1000);
			int coins = UserPrefs.totalCoins;
			Play.Vehicles (host, 3).UpgradeEngine ();
			host.Step ();
			Play.Find<VehicleUpgradeConfirmationListener> ().YesClicked ();
			// The in-memory values are overwritten, so only a read from the file can bring them
			// back.
			UserPrefs.totalCoins = 0;
			UserPrefs.currentLevel = 1;
			VehicleManager.vehicleArray [0].engineCurrentUpgradeLevel = 1;

			// A third host restores the coins less 500, level 3 as current and unlocked, level 2's
			// stars and engine level 2.
			Play.Menus (file);
			Assert.Equal (coins - 500, UserPrefs.totalCoins);
			Assert.Equal (3, UserPrefs.currentLevel);
			Assert.Equal (3, UserPrefs.unlockLevelsArrays [0]);
			Assert.NotEqual (0, UserPrefs.starsAgainstLevel [1]);
			Assert.Equal (2, VehicleManager.vehicleArray [0].engineCurrentUpgradeLevel);
		} finally {
			File.Delete (file);
		}
	}

	[Fact]
	public void RateUs ()
	{
		EngineHost host = Play.Chase (2);
		// The rating popup hides the map and shows the background.
		GameManager.Instance.ChangeState (State.RATEUS);
		host.Step ();
		Assert.False (LevelHandler.Instance.map.activeSelf);
		Assert.True (SubMenusManager.Instance.background.activeSelf);
		RateUsLocalize rate = Play.Find<RateUsLocalize> ();
		// Four stars fill up to stars[3] and leave stars[4] without a sprite name. After 0.6
		// seconds the store page opens, the rated flag is set, the background is hidden and the
		// state returns to level complete.
		string log = Play.Output (() => {
			rate.onClickStar4 ();
			host.Run (0.6f);
		});
		Assert.Equal ("star-filled", Play.Sprite (rate.stars [3].gameObject));
		Assert.Null (Play.Sprite (rate.stars [4].gameObject));
		Assert.Contains ("OpenURL: market://details?id=com.brilaro.police.chase.adventure.sim3d", log);
		Assert.True (UserPrefs.isRatesUS);
		Assert.Equal (State.LEVELCOMPLETE, Play.State);
		Assert.False (SubMenusManager.Instance.background.activeSelf);

		// Skip and Later go back without setting the flag, and Never sets it. These state changes
		// take effect without a frame.
		UserPrefs.isRatesUS = false;
		GameManager.Instance.ChangeState (State.RATEUS);
		Play.Find<RateUsLocalize> ().SkipClicked ();
		Assert.Equal (State.LEVELCOMPLETE, Play.State);
		GameManager.Instance.ChangeState (State.RATEUS);
		Play.Find<RateUsLocalize> ().LaterClicked ();
		Assert.Equal (State.LEVELCOMPLETE, Play.State);
		Assert.False (UserPrefs.isRatesUS);
		GameManager.Instance.ChangeState (State.RATEUS);
		Play.Find<RateUsLocalize> ().NeverClicked ();
		Assert.Equal (State.LEVELCOMPLETE, Play.State);
		Assert.True (UserPrefs.isRatesUS);
		// The map shows again once gameplay resumes.
		host.Step ();
		GameManager.Instance.ChangeState (State.GAMEPLAY);
		host.Step ();
		Assert.True (LevelHandler.Instance.map.activeSelf);
	}

	[Fact]
	public void LevelEnjoyPrompt ()
	{
		EngineHost host = Play.Chase (2);
		// No state opens it: it is put over the race, where the older game showed it.
		LevelEnjoyMenuEventListner enjoy = new GameObject ("LevelEnjoy").AddComponent<LevelEnjoyMenuEventListner> ();
		// Like a popup, the prompt hides the map and the HUD.
		host.Step ();
		Assert.False (LevelHandler.Instance.map.activeSelf);
		Assert.False (SubMenusManager.Instance.hud.activeSelf);
		// Yes opens the rating popup. No then sets RateUsNeverClicked, returns to gameplay and
		// closes the rating popup.
		enjoy.onClickYes ();
		host.Step ();
		Assert.Equal (State.RATEUS, Play.State);
		Assert.NotNull (Play.Find<RateUsLocalize> ());
		enjoy.onClickNo ();
		host.Step ();
		Assert.True (UserPrefs.RateUsNeverClicked);
		Assert.Equal (State.GAMEPLAY, Play.State);
		Assert.Null (Play.Find<RateUsLocalize> ());
		// The map comes back only after the prompt's object is gone and a frame has run.
		Object.Destroy (enjoy.gameObject);
		host.Step ();
		Assert.True (LevelHandler.Instance.map.activeSelf);
	}

	[Fact]
	public void TweetDialogAndSocialManager ()
	{
		EngineHost host = Play.Chase (2);
		Play.Complete (host);
		// The dialog opens with preset text, which the test replaces. OK while not signed in logs
		// the refused post and a failed request, closes the dialog and returns to the
		// level-complete state.
		Play.Find<LevelCompleteMenuLocalize> ().bttnTweetPressed ();
		host.Step ();
		Prime31.TweetDialogEventListner tweet = Play.Find<Prime31.TweetDialogEventListner> ();
		Assert.Equal ("Loving this #mobile #game from @brilaro http://applink.example/game $renredor", tweet.tweetTxt.text);
		tweet.tweetTxt.text = "Caught him";
		string log = Play.Output (() => {
			tweet.OnClickOK ();
			host.Step ();
		});
		Assert.Contains ("Twitter post refused, not signed in: Caught him", log);
		Assert.Contains ("requestDidFailEvent: not signed in", log);
		Assert.Equal (State.LEVELCOMPLETE, Play.State);
		Assert.Null (Play.Find<Prime31.TweetDialogEventListner> ());

		// Logging in from the dialog state fails the same way and returns to level complete.
		GameManager.Instance.ChangeState (State.TWEETDAILOG);
		log = Play.Output (() => {
			SubMenusManager.Instance.socialManager.TwitterLogin ();
			host.Step ();
		});
		Assert.Contains ("Twitter login failed: not signed in", log);
		Assert.Equal (State.LEVELCOMPLETE, Play.State);

		// Back in the menus, the one SocialManager kept across the loads answers.
		Play.Find<LevelCompleteMenuLocalize> ().bttnContinueClicked ();
		host.Run (0.1f);
		Assert.Single (GameObject.FindGameObjectsWithTag ("SocialManager"));
		Assert.Same (Play.Find<Prime31.SocialManager> (), SubMenusManager.Instance.socialManager);
	}

	[Fact]
	public void NewEpisodePopup ()
	{
		EngineHost host = Play.Menus ();
		// An extra frame lets the carousel set its locks, and episode index 2 starts out locked.
		host.Step ();
		CarouselEventListenerNew carousel = GameObject.FindGameObjectWithTag ("CarouselMenu").GetComponent<CarouselEventListenerNew> ();
		Assert.True (carousel.episodeLocks [2].activeSelf);
		// With currentFontEpisode at 1, OK unlocks index 2, saves episodeUnlock2 and hides that
		// lock, while index 1 stays locked. The value is reset right after the call, so the
		// asserts show what the call itself did.
		UserPrefs.currentFontEpisode = 1;
		GameManager.Instance.ChangeState (State.EPISODEUNLOCK);
		host.Step ();
		Play.Find<NewEpisodeUnlocked> ().LevelUnlockedOk ();
		UserPrefs.currentFontEpisode = 0;
		Assert.True (UserPrefs.episodeUnlockArray [2]);
		Assert.Equal (1, PlayerPrefs.GetInt ("episodeUnlock2", 0));
		Assert.False (carousel.episodeLocks [2].activeSelf);
		Assert.True (carousel.episodeLocks [1].activeSelf);
	}

	[Fact]
	public void TapjoyHandler ()
	{
		EngineHost host = Play.Menus ();
		host.Step ();
		// Connect writes a connect-failure line to the console.
		Assert.Contains ("Tapjoy Connect Failure", Play.Output (TapjoyUnity.Tapjoy.Connect));
	}

	[Fact]
	public void RemoveBanner ()
	{
		string file = Path.GetTempFileName ();
		try {
			EngineHost host = Play.Menus (file);
			host.Step ();
			// With fresh prefs, the remove-ads message shows. An unpaid pack 1 leaves the no-ads
			// flag unset, a paid one sets it, and a new host on the same file hides the message,
			// so the choice is saved.
			Assert.True (Play.Find<RemoveBanner> ().addMessage.activeSelf);
			Play.Find<MainMenuEventListner> ().ShowShopMenu ();
			host.Step ();
			Play.Find<StoreMenuEventListner> ().coinsPackage1Pressed ();
			Assert.False (UserPrefs.isIgnoreAds);
			Billing.AnswerPaid (true);
			try {
				Play.Find<StoreMenuEventListner> ().coinsPackage1Pressed ();
			} finally {
				Billing.AnswerPaid (false);
			}
			Play.Menus (file).Step ();
			Assert.False (Play.Find<RemoveBanner> ().addMessage.activeSelf);
		} finally {
			File.Delete (file);
		}
	}
}
