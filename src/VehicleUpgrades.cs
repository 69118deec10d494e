/*
 * Derives per-vehicle stats from the upgrade levels stored in VehicleManager.vehicleArray for the
 * 1-based UserPrefs.currentVehicle. ApplyVehicleUpgrades writes health, enemy damage and boost
 * rates into UserPrefs and saves after each group. Engine power is set separately on a given
 * vehicle's VehicleControl through ApplyVehicleEngineUpgrades.
 */
using UnityEngine;

public class VehicleUpgrades : SingeltonBase<VehicleUpgrades>
{
	void Start ()
	{
	}

	void Update ()
	{

	}


	public void ApplyVehicleUpgrades ()
	{
		ApplyHealthandDamageUpgrades ();
		ApplyNOSUpgrades ();
	}


	public void ApplyVehicleEngineUpgrades (ref GameObject vehicle)
	{
		ApplyEngineUpgrades (ref vehicle);
	}


	/// <summary>
	/// Applies the engine upgrades.
	/// </summary>
	void ApplyEngineUpgrades (ref GameObject vehicle)
	{
		// Power is 50, plus 10 per engine level, plus 10 per vehicle number; vehicle 2 at level 3
		// gets 80 + 20 = 100. Levels outside 1–5 leave carPower unchanged.
		switch (VehicleManager.vehicleArray[UserPrefs.currentVehicle - 1].engineCurrentUpgradeLevel) {
		case 1:
			vehicle.gameObject.GetComponent<VehicleControl> ().carSetting.carPower = 60 + UserPrefs.currentVehicle * 10;
			break;

		case 2:
			vehicle.gameObject.GetComponent<VehicleControl> ().carSetting.carPower = 70 + UserPrefs.currentVehicle * 10;
			break;

		case 3:
			vehicle.gameObject.GetComponent<VehicleControl> ().carSetting.carPower = 80 + UserPrefs.currentVehicle * 10;
			break;

		case 4:
			vehicle.gameObject.GetComponent<VehicleControl> ().carSetting.carPower = 90 + UserPrefs.currentVehicle * 10;
			break;

		case 5:
			vehicle.gameObject.GetComponent<VehicleControl> ().carSetting.carPower = 100 + UserPrefs.currentVehicle * 10;
			break;
		}
	}


	/// <summary>
	/// Applies the health and damage upgrades.
	/// </summary>
	void ApplyHealthandDamageUpgrades ()
	{
		// Base health rises with vehicle number (30, 50, 80, 110) and each health level adds 15;
		// damage is the vehicle number plus the health level. Vehicle 3 at level 2 gives health
		// 110 and damage 5. Vehicles outside 1–4 keep the previous values, though those values are
		// still logged and saved.
		switch (UserPrefs.currentVehicle) {
		case 1:
			UserPrefs.PoliceCarHealth = 30 + VehicleManager.vehicleArray[UserPrefs.currentVehicle - 1].healthCurrentUpgradeLevel * 15;
			UserPrefs.damageOnEnemy = UserPrefs.currentVehicle + VehicleManager.vehicleArray[UserPrefs.currentVehicle - 1].healthCurrentUpgradeLevel;
			break;

		case 2:
			UserPrefs.PoliceCarHealth = 50 + VehicleManager.vehicleArray[UserPrefs.currentVehicle - 1].healthCurrentUpgradeLevel * 15;
			UserPrefs.damageOnEnemy = UserPrefs.currentVehicle + VehicleManager.vehicleArray[UserPrefs.currentVehicle - 1].healthCurrentUpgradeLevel;
			break;

		case 3:
			UserPrefs.PoliceCarHealth = 80 + VehicleManager.vehicleArray[UserPrefs.currentVehicle - 1].healthCurrentUpgradeLevel * 15;
			UserPrefs.damageOnEnemy = UserPrefs.currentVehicle + VehicleManager.vehicleArray[UserPrefs.currentVehicle - 1].healthCurrentUpgradeLevel;
			break;

		case 4:
			UserPrefs.PoliceCarHealth = 110 + VehicleManager.vehicleArray[UserPrefs.currentVehicle - 1].healthCurrentUpgradeLevel * 15;
			UserPrefs.damageOnEnemy = UserPrefs.currentVehicle + VehicleManager.vehicleArray[UserPrefs.currentVehicle - 1].healthCurrentUpgradeLevel;
			break;
		}

		Debug.LogError ("Police Car Health : " + UserPrefs.PoliceCarHealth);
		Debug.LogError ("Damage on Enemy : " + UserPrefs.damageOnEnemy);
		UserPrefs.Save ();
	}

	/// <summary>
	/// Applies the NOS upgrades.
	/// </summary>
	void ApplyNOSUpgrades ()
	{
		// Higher NOS levels drain boost more slowly and refill it faster; from level 4 on, refill
		// is at least as fast as drain. Unlisted levels keep the previous rates.
		switch (VehicleManager.vehicleArray[UserPrefs.currentVehicle - 1].NOSCurrentUpgradeLevel) {
		case 1:
			UserPrefs.BoostSubtractionSpeed = 0.0065f;
			UserPrefs.BoostAdditionSpeed = 0.0003f;
			break;

		case 2:
			UserPrefs.BoostSubtractionSpeed = 0.0045f;
			UserPrefs.BoostAdditionSpeed = 0.0005f;
			break;

		case 3:
			UserPrefs.BoostSubtractionSpeed = 0.0025f;
			UserPrefs.BoostAdditionSpeed = 0.0007f;
			break;

		case 4:
			UserPrefs.BoostSubtractionSpeed = 0.001f;
			UserPrefs.BoostAdditionSpeed = 0.001f;
			break;

		case 5:
			UserPrefs.BoostSubtractionSpeed = 0.0007f;
			UserPrefs.BoostAdditionSpeed = 0.002f;
			break;
		}
		
		Debug.LogError ("NOS level : " + VehicleManager.vehicleArray[UserPrefs.currentVehicle - 1].NOSCurrentUpgradeLevel);
		UserPrefs.Save ();
	}
}
