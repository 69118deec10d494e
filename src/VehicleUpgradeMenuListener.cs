/// <summary>
/// Paint and wheel purchases, and the coins short of the last upgrade asked for.
/// </summary>
public static class VehicleUpgradeMenuListener
{
	const int colorPrice = 1000;
	const int wheelPrice = 1500;
	public static int CoinsNeeded;

	// SubtractCoins saves the new balance.
	public static void purchaseColor ()
	{
		GameManager.Instance.SubtractCoins (colorPrice);
	}

	public static void purchaseWheel ()
	{
		GameManager.Instance.SubtractCoins (wheelPrice);
	}
}
