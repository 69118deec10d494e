/// <summary>
/// Game-wide values: the time each level gives, the boosters and the last level-complete results.
/// </summary>
public static class Constants
{
	// Seconds per level, one row per episode.
	public static float[,] timePerLevel = {
		{ 150, 90, 100, 120, 110, 130, 130, 150, 100, 160, 160, 140, 140, 100, 140, 140, 170, 170, 170, 170, 170, 150, 150, 180 },
		{ 140, 80, 90, 110, 100, 120, 120, 140, 90, 150, 150, 130, 130, 90, 130, 130, 160, 160, 160, 160, 160, 140, 140, 170 },
		{ 130, 70, 80, 100, 90, 110, 110, 130, 80, 140, 140, 120, 120, 80, 120, 120, 150, 150, 150, 150, 150, 130, 130, 160 }
	};

	// No booster choice is offered, so all three stay off.
	public static bool isBooster_Kids;
	public static bool isBooster_Invincible;
	public static bool isBooster_Fun;

	public static int totalCoinsEarned;
	public static int fuelPercent;
	public static int healthPercent;

	public const string CURRENCY_TYPE_COIN = "Coin";
}

public static class GameConstants
{
	public static string POPUP_MESSAGE;
}
