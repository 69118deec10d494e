/// <summary>
/// A police car's unlock price, upgrade levels (1 to 6) and the price of each next level.
/// </summary>
public class VehicleClass
{
	[System.Serializable]
	public class Vehicle
	{
		public int price;
		public int engineCurrentUpgradeLevel = 1;
		public int handlingCurrentUpgradeLevel = 1;
		public int brakeCurrentUpgradeLevel = 1;
		public int NOSCurrentUpgradeLevel = 1;
		public int healthCurrentUpgradeLevel = 1;
		public int[] engineUpgradePrice;
		public int[] handlingUpgradePrice;
		public int[] brakeUpgradePrice;
		public int[] NOSUpgradePrice;
		public int[] HealthUpgradePrice;
	}
}
