/*
 * Writes each vehicle's five upgrade levels to PlayerPrefs and reads them back into
 * VehicleManager.vehicleArray. Keys are built from the array index and the upgrade name, so the
 * engine level of the third car is stored under "vehicle2engine". Load falls back to level 1 for
 * any key not yet saved.
 */
using UnityEngine;

/// <summary>
/// Saves the vehicles' upgrade levels to PlayerPrefs; Load reads them back at start.
/// </summary>
public static class SaveandLoad
{
	public static void Save ()
	{
		// Keys follow positions in the array, so reordering vehicleArray would hand saved upgrades
		// to other cars.
		for (int i = 0; i < VehicleManager.vehicleArray.Length; i++) {
			VehicleClass.Vehicle vehicle = VehicleManager.vehicleArray [i];
			PlayerPrefs.SetInt ("vehicle" + i + "engine", vehicle.engineCurrentUpgradeLevel);
			PlayerPrefs.SetInt ("vehicle" + i + "handling", vehicle.handlingCurrentUpgradeLevel);
			PlayerPrefs.SetInt ("vehicle" + i + "brake", vehicle.brakeCurrentUpgradeLevel);
			PlayerPrefs.SetInt ("vehicle" + i + "NOS", vehicle.NOSCurrentUpgradeLevel);
			PlayerPrefs.SetInt ("vehicle" + i + "health", vehicle.healthCurrentUpgradeLevel);
		}
		// One flush after all keys are set writes the whole batch.
		PlayerPrefs.Save ();
	}

	public static void Load ()
	{
		for (int i = 0; i < VehicleManager.vehicleArray.Length; i++) {
			VehicleClass.Vehicle vehicle = VehicleManager.vehicleArray [i];
			vehicle.engineCurrentUpgradeLevel = PlayerPrefs.GetInt ("vehicle" + i + "engine", 1);
			vehicle.handlingCurrentUpgradeLevel = PlayerPrefs.GetInt ("vehicle" + i + "handling", 1);
			vehicle.brakeCurrentUpgradeLevel = PlayerPrefs.GetInt ("vehicle" + i + "brake", 1);
			vehicle.NOSCurrentUpgradeLevel = PlayerPrefs.GetInt ("vehicle" + i + "NOS", 1);
			vehicle.healthCurrentUpgradeLevel = PlayerPrefs.GetInt ("vehicle" + i + "health", 1);
		}
	}
}
