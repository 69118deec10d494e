/*
 * Keeps the player's progress, settings and the running race's values in static fields that any
 * script reads and writes directly. Save and Load use matching PlayerPrefs keys, and arrays take
 * one key per element with the index appended, so stars run from "stars0" to "stars23". The race
 * values, currentFontEpisode and adCounter live only in memory and Save never writes them. Load
 * overwrites every saved field, so anything set before it is lost.
 */
using UnityEngine;

/// <summary>
/// The player's progress and settings, shared by every script. Save writes the progress to
/// PlayerPrefs; Load reads it back once when the game starts, a new player getting the defaults.
/// </summary>
public static class UserPrefs
{
	public static int totalCoins;
	/// <summary>
	/// Episode, level and vehicle numbers start at 1, unlike the array indexes.
	/// </summary>
	public static int currentEpisode = 1;
	public static int currentFontEpisode;
	public static int currentLevel = 1;
	public static int currentVehicle = 1;
	// One entry per episode: the furthest level unlocked in it.
	public static int[] unlockLevelsArrays = { 1, 1, 1 };
	/// <summary>
	/// Episode n sits at index n - 1, as CarouselEventListenerNew.UnlockEpisdoe writes it.
	/// </summary>
	public static bool[] episodeUnlockArray = { true, false, false };
	public static bool[] vehicleUnlockArray = { true, false, false, false };
	/// <summary>
	/// 24 entries, as many as a row of Constants.timePerLevel has levels.
	/// </summary>
	public static int[] starsAgainstLevel = new int[24];
	public static bool isSound = true;
	// Steering: 0 wheel, 1 tilt, 2 buttons.
	public static int accelerometerFactor = 2;
	public static bool isRatesUS;
	public static bool RateUsNeverClicked;
	public static bool isNewEpisodeUnlocked;
	public static int unlockedEpisodeNumber;
	public static int adCounter;
	// Set once the player has paid for anything.
	public static bool isIgnoreAds;

	// Race values, set as the race starts and runs.
	public static float health;
	public static float PoliceCarHealth;
	public static float damageOnEnemy;
	public static float BoostAdditionSpeed;
	public static float BoostSubtractionSpeed;
	public static float rpmValue;
	public static int CurrentGear;
	public static bool isAccelaratorPressed;
	public static bool isAudioDisabled;
	public static bool isCheckpointCollected;
	public static bool isColorUpateDone;
	public static Vector3 respawnPosition;
	public static Quaternion respawnRotation = Quaternion.identity;

	// The build flavour: store links go to the Amazon app store when set.
	public static bool isAmazonBuild = false;

	public static void Save ()
	{
		PlayerPrefs.SetInt ("totalCoins", totalCoins);
		PlayerPrefs.SetInt ("currentEpisode", currentEpisode);
		PlayerPrefs.SetInt ("currentLevel", currentLevel);
		PlayerPrefs.SetInt ("currentVehicle", currentVehicle);
		PlayerPrefs.SetInt ("accelerometerFactor", accelerometerFactor);
		// Booleans are stored as 1 or 0; Load treats only 1 as true, so any other stored number
		// reads back false.
		PlayerPrefs.SetInt ("isSound", isSound ? 1 : 0);
		PlayerPrefs.SetInt ("isRatesUS", isRatesUS ? 1 : 0);
		PlayerPrefs.SetInt ("RateUsNeverClicked", RateUsNeverClicked ? 1 : 0);
		PlayerPrefs.SetInt ("isNewEpisodeUnlocked", isNewEpisodeUnlocked ? 1 : 0);
		PlayerPrefs.SetInt ("unlockedEpisodeNumber", unlockedEpisodeNumber);
		PlayerPrefs.SetInt ("isIgnoreAds", isIgnoreAds ? 1 : 0);
		// This bound also indexes episodeUnlockArray, so both arrays must keep the same length.
		for (int i = 0; i < unlockLevelsArrays.Length; i++) {
			PlayerPrefs.SetInt ("unlockLevels" + i, unlockLevelsArrays [i]);
			PlayerPrefs.SetInt ("episodeUnlock" + i, episodeUnlockArray [i] ? 1 : 0);
		}
		for (int i = 0; i < vehicleUnlockArray.Length; i++) {
			PlayerPrefs.SetInt ("vehicleUnlock" + i, vehicleUnlockArray [i] ? 1 : 0);
		}
		for (int i = 0; i < starsAgainstLevel.Length; i++) {
			PlayerPrefs.SetInt ("stars" + i, starsAgainstLevel [i]);
		}
		// Writes the keys set above to storage in one go.
		PlayerPrefs.Save ();
	}

	public static void Load ()
	{
		// Each default matches the field's initializer, so a new player loads the same values the
		// class starts with.
		totalCoins = PlayerPrefs.GetInt ("totalCoins", 0);
		currentEpisode = PlayerPrefs.GetInt ("currentEpisode", 1);
		currentLevel = PlayerPrefs.GetInt ("currentLevel", 1);
		currentVehicle = PlayerPrefs.GetInt ("currentVehicle", 1);
		accelerometerFactor = PlayerPrefs.GetInt ("accelerometerFactor", 2);
		isSound = PlayerPrefs.GetInt ("isSound", 1) == 1;
		isRatesUS = PlayerPrefs.GetInt ("isRatesUS", 0) == 1;
		RateUsNeverClicked = PlayerPrefs.GetInt ("RateUsNeverClicked", 0) == 1;
		isNewEpisodeUnlocked = PlayerPrefs.GetInt ("isNewEpisodeUnlocked", 0) == 1;
		unlockedEpisodeNumber = PlayerPrefs.GetInt ("unlockedEpisodeNumber", 0);
		isIgnoreAds = PlayerPrefs.GetInt ("isIgnoreAds", 0) == 1;
		for (int i = 0; i < unlockLevelsArrays.Length; i++) {
			unlockLevelsArrays [i] = PlayerPrefs.GetInt ("unlockLevels" + i, 1);
			// Only index 0 defaults to unlocked, giving a new player { true, false, false }, the
			// first episode open.
			episodeUnlockArray [i] = PlayerPrefs.GetInt ("episodeUnlock" + i, i == 0 ? 1 : 0) == 1;
		}
		for (int i = 0; i < vehicleUnlockArray.Length; i++) {
			vehicleUnlockArray [i] = PlayerPrefs.GetInt ("vehicleUnlock" + i, i == 0 ? 1 : 0) == 1;
		}
		for (int i = 0; i < starsAgainstLevel.Length; i++) {
			starsAgainstLevel [i] = PlayerPrefs.GetInt ("stars" + i, 0);
		}
	}
}
