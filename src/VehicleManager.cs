/// <summary>
/// The four police cars. The first costs nothing.
/// </summary>
public static class VehicleManager
{
	/// <summary>
	/// A car's position here is its number in SaveandLoad's keys. Each upgrade line holds five
	/// prices, one for each step from level 1 to 6, and every step costs more on later cars. The
	/// first engine step is 500, 800, 1200 and 2000 across the four cars.
	/// </summary>
	public static VehicleClass.Vehicle[] vehicleArray = {
		new VehicleClass.Vehicle {
			// Unlock prices rise 0, 5000, 15000 and 30000 across the four cars.
			price = 0,
			engineUpgradePrice = new int[] { 500, 1000, 2000, 3500, 5000 },
			handlingUpgradePrice = new int[] { 400, 800, 1600, 3000, 4500 },
			brakeUpgradePrice = new int[] { 400, 800, 1600, 3000, 4500 },
			NOSUpgradePrice = new int[] { 600, 1200, 2400, 4000, 6000 },
			HealthUpgradePrice = new int[] { 500, 1000, 2000, 3500, 5000 }
		},
		new VehicleClass.Vehicle {
			price = 5000,
			engineUpgradePrice = new int[] { 800, 1600, 3000, 5000, 7500 },
			handlingUpgradePrice = new int[] { 600, 1200, 2400, 4000, 6000 },
			brakeUpgradePrice = new int[] { 600, 1200, 2400, 4000, 6000 },
			NOSUpgradePrice = new int[] { 900, 1800, 3500, 6000, 9000 },
			HealthUpgradePrice = new int[] { 800, 1600, 3000, 5000, 7500 }
		},
		new VehicleClass.Vehicle {
			price = 15000,
			engineUpgradePrice = new int[] { 1200, 2400, 4500, 7500, 11000 },
			handlingUpgradePrice = new int[] { 1000, 2000, 3500, 6000, 9000 },
			brakeUpgradePrice = new int[] { 1000, 2000, 3500, 6000, 9000 },
			NOSUpgradePrice = new int[] { 1400, 2800, 5000, 8500, 12500 },
			HealthUpgradePrice = new int[] { 1200, 2400, 4500, 7500, 11000 }
		},
		new VehicleClass.Vehicle {
			price = 30000,
			engineUpgradePrice = new int[] { 2000, 4000, 7000, 11000, 16000 },
			handlingUpgradePrice = new int[] { 1500, 3000, 5500, 9000, 13000 },
			brakeUpgradePrice = new int[] { 1500, 3000, 5500, 9000, 13000 },
			NOSUpgradePrice = new int[] { 2200, 4400, 8000, 12500, 18000 },
			HealthUpgradePrice = new int[] { 2000, 4000, 7000, 11000, 16000 }
		}
	};
}
