/*
 * Drives the vehicle selection menu: a carousel over the `vehicles` array, upgrade bars and
 * level/price labels for the selected car, and the buy, unlock and upgrade flows. The 1-based
 * `UserPrefs.currentVehicle` and the 0-based `currentVehicleIndex` are kept one apart, and each
 * screen refresh goes through `SetVehicleStatus`, which redraws stats and shows only the selected
 * model one frame later. Purchases run in two steps: an Upgrade or Buy method checks coins, writes
 * `GameConstants.POPUP_MESSAGE` and switches `GameManager` state, and a matching Apply or Unlock
 * method commits the change. Upgrade levels and prices live in `VehicleManager.vehicleArray`, and
 * unlock flags live in `UserPrefs.vehicleUnlockArray`.
 */
using UnityEngine;
using System.Collections;

public class VehicleMenuManager : MonoBehaviour {

	public UILabel coinsLabel;
	public GameObject upgradesPanel;
	public GameObject paintPanel;
	public GameObject wheelPanel;
	public GameObject lockedPanel;
	public GameObject lockSprite;
	/// <summary>
	/// Carousel entries in the same order as `VehicleManager.vehicleArray`, so entry i matches
	/// `UserPrefs.currentVehicle` i+1.
	/// </summary>
	public MenuVehicle[] vehicles;
	
	[Header("Buttons")]
	public GameObject unlockAll;
	public GameObject watchVideo;
	
	[Header("Vehicle Attributes")]
	public UISlider engineBar;
	public UISlider steerBar;
	public UISlider brakesBar;
	public UILabel engineValue;
	public UILabel steerValue;
	public UILabel brakesValue;
	
	public UILabel speedLevel;
	public UILabel steerLevel;
	public UILabel brakesLevel;
	
	public UILabel speedUpgradePrice;
	public UILabel steerUpgradePrice;
	public UILabel brakesUpgradePrice;
	
	public GameObject engineStatsPanel;
	public GameObject steerStatsPanel;
	public GameObject brakeStatsPanel;
	
	public GameObject engineMaxedOut;
	public GameObject steerMaxedOut;
	public GameObject brakesMaxedOut;
	
	public UILabel priceLabel;
	
	/// <summary>
	/// 0-based position in `vehicles`, always `UserPrefs.currentVehicle` minus one after a carousel
	/// move or a refresh.
	/// </summary>
	private int currentVehicleIndex;

	// Use this for initialization
	void Start () 
	{		
		// `UserPrefs.currentVehicle` is 1-based, so vehicle 1 maps to index 0.
		currentVehicleIndex = UserPrefs.currentVehicle-1;
		SetVehicleStatus();
	}

	/// <summary>
	/// Shows the watch-video button instead of unlock-all when the current episode's
	/// `unlockLevelsArrays` value has reached 4, 8 or 12 and vehicle 2, 3 or 4 (in that pairing) is
	/// selected and still locked; every other case shows unlock-all.
	/// </summary>
	void UnLockCar()
	{
		if(UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode-1] >= 4 && !UserPrefs.vehicleUnlockArray[1] 
		   && UserPrefs.currentVehicle == 2)
		{
			unlockAll.SetActive (false);
			watchVideo.SetActive (true);
		}
		else if(UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode-1] >= 8 && !UserPrefs.vehicleUnlockArray[2] 
		        && UserPrefs.currentVehicle == 3)
		{
			unlockAll.SetActive (false);
			watchVideo.SetActive (true);
		}
		else if(UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode-1] >= 12 && !UserPrefs.vehicleUnlockArray[3] 
		        && UserPrefs.currentVehicle == 4)
		{
			unlockAll.SetActive (false);
			watchVideo.SetActive (true);
		}
		else
		{
			unlockAll.SetActive (true);
			watchVideo.SetActive (false);
		}
	}

	// Update is called once per frame
	void Update () 
	{
		// Refreshed every frame, so coin changes made by other menus or purchases appear without
		// an explicit call.
		coinsLabel.text = UserPrefs.totalCoins.ToString();
	}


	public void Play()
	{
		// An unlocked car logs its selection and moves on to the next menu; a locked one goes to
		// the purchase prompt instead.
		if(UserPrefs.vehicleUnlockArray[UserPrefs.currentVehicle-1])
		{
			GAManager.Instance.LogDesignEvent("VehicleSelectionMenu:Vehicle"+UserPrefs.currentVehicle+"Selected");
			
			MenuManager.Instance.SwitchNextMenu();
		}
		else
		{
			BuyVehicle();
		}
	}
	
	public void Back()
	{
		MenuManager.Instance.SwitchPreviousMenu();
	}
	
	public void Shop()
	{	
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
	}
	
	public void UpgradePanel()
	{
		upgradesPanel.SetActive(true);
		paintPanel.SetActive(false);
		wheelPanel.SetActive(false);
	}
	
	public void PaintPanel()
	{
		upgradesPanel.SetActive(false);
		paintPanel.SetActive(true);
		wheelPanel.SetActive(false);
	}
	
	public void WheelsPanel()
	{
		upgradesPanel.SetActive(false);
		paintPanel.SetActive(false);
		wheelPanel.SetActive(true);
	}
	
	public void NextVehicle()
	{
		// Hides the outgoing model before the index changes, since after that line the old entry
		// can no longer be reached.
		vehicles[currentVehicleIndex].vehicle.SetActive(false);
		
		// Wraps forward; with 4 vehicles, index 3 goes to 0.
		currentVehicleIndex = currentVehicleIndex == vehicles.Length - 1? 0 : currentVehicleIndex + 1;
		
		UserPrefs.currentVehicle = currentVehicleIndex + 1;
		vehicles[currentVehicleIndex].vehicle.SetActive(true);	
		// Resets local x to 0 while keeping y and z, so the slide below always ends at the centre.
		vehicles[currentVehicleIndex].vehicle.transform.localPosition = new Vector3(0, vehicles[currentVehicleIndex].vehicle.transform.localPosition.y, vehicles[currentVehicleIndex].vehicle.transform.localPosition.z);
		// `MoveFrom` animates the model from local x 850 back to its current x of 0 over 1.3 s, so
		// it enters from the right.
		iTween.MoveFrom(vehicles[currentVehicleIndex].vehicle, iTween.Hash("x", 850, "time", 1.3f, "isLocal", true, "easeType", iTween.EaseType.easeOutCubic));
		SetVehicleStatus();
	}
	
	public void PreviousVehicle()
	{
		vehicles[currentVehicleIndex].vehicle.SetActive(false);
		
		// Wraps backward; index 0 goes to the last entry.
		currentVehicleIndex = currentVehicleIndex == 0? vehicles.Length-1 : currentVehicleIndex - 1;
		
		UserPrefs.currentVehicle = currentVehicleIndex + 1;
		vehicles[currentVehicleIndex].vehicle.SetActive(true);
		vehicles[currentVehicleIndex].vehicle.transform.localPosition = new Vector3(0, vehicles[currentVehicleIndex].vehicle.transform.localPosition.y, vehicles[currentVehicleIndex].vehicle.transform.localPosition.z);
		// Enters from local x -850, the opposite side from `NextVehicle`.
		iTween.MoveFrom(vehicles[currentVehicleIndex].vehicle, iTween.Hash("x", -850, "time", 1.3f, "isLocal", true, "easeType", iTween.EaseType.easeOutCubic));
		SetVehicleStatus();
	}

	public void Restore()
	{
		GameManager.Instance.Restore();
	}

	public void BuyAll()
	{
		GameManager.Instance.PurchasePackage("YOUR_UNLOCK_ALL_PRODUCT_ID");
	}

	/// <summary>
	/// Both coroutines wait for end of frame before touching the UI, so the redraw lands one frame
	/// after this call; the click sound plays at once.
	/// </summary>
	void SetVehicleStatus()
	{
		StartCoroutine(SetVehicleUpgradesStatus());
		StartCoroutine(EnableSelectedCar());
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
	}
	
	IEnumerator EnableSelectedCar()
	{
		yield return new WaitForEndOfFrame();
		// Re-derives the index from `UserPrefs`, so a change made to `currentVehicle` elsewhere is
		// picked up here.
		currentVehicleIndex = UserPrefs.currentVehicle-1;
		
		for(int i = 0; i < vehicles.Length; i++)
		{
			if(currentVehicleIndex == i)
			{
				vehicles[i].vehicle.SetActive(true);
			}
			else
			{
				vehicles[i].vehicle.SetActive(false);
			}
		}
	}
	
	IEnumerator SetVehicleUpgradesStatus()
	{
		yield return new WaitForEndOfFrame();
		// Reads stats by the 1-based `UserPrefs` value, while the bar formulas below use
		// `currentVehicleIndex`.
		VehicleClass.Vehicle currentVehicle = VehicleManager.vehicleArray[UserPrefs.currentVehicle-1];

        // `currentVehicleIndex / 27` is integer division and adds 0 for any index below 27, and
        // the divisor is at least 1 because the index is at most `Length-1`. Example: 3 vehicles,
        // index 1, engine level 5, 5 prices gives (0.5+0+1)/2 = 0.75.
        engineBar.value = (0.5f + currentVehicleIndex / 27 + (float)currentVehicle.engineCurrentUpgradeLevel / currentVehicle.engineUpgradePrice.Length) / (vehicles.Length - currentVehicleIndex);

        // Levels 1–4 replace the formula result with fixed quarter steps; level 0 and levels of 5
        // or more keep the formula value.
        switch (currentVehicle.engineCurrentUpgradeLevel)
        {
            case 1:
                engineBar.value = 0.25f;
                break;

            case 2:
                engineBar.value = 0.5f;
                break;

            case 3:
                engineBar.value = 0.75f;
                break;

            case 4:
                engineBar.value = 1f;
                break;
        }

        // Same scheme as the engine bar with a 0.45 base and handling data; level 2 with 5 prices
        // and 3 vehicles at index 0 gives (0.45+0.4)/3 ≈ 0.283 before the switch sets 0.5.
        steerBar.value = (0.45f + currentVehicleIndex / 27 + (float)currentVehicle.handlingCurrentUpgradeLevel / currentVehicle.handlingUpgradePrice.Length) / (vehicles.Length - currentVehicleIndex);

        switch (currentVehicle.handlingCurrentUpgradeLevel)
        {
            case 1:
                steerBar.value = 0.25f;
                break;

            case 2:
                steerBar.value = 0.5f;
                break;

            case 3:
                steerBar.value = 0.75f;
                break;

            case 4:
                steerBar.value = 1f;
                break;
        }

        // Same scheme again with a 0.4 base and brake data.
        brakesBar.value = (0.4f + currentVehicleIndex / 27 + (float)currentVehicle.brakeCurrentUpgradeLevel / currentVehicle.brakeUpgradePrice.Length) / (vehicles.Length - currentVehicleIndex);

        switch (currentVehicle.brakeCurrentUpgradeLevel)
        {
            case 1:
                brakesBar.value = 0.25f;
                break;

            case 2:
                brakesBar.value = 0.5f;
                break;

            case 3:
                brakesBar.value = 0.75f;
                break;

            case 4:
                brakesBar.value = 1f;
                break;
        }

		// Text is the bar value as a rounded percentage, so 0.75 shows as 75.
		engineValue.text = Mathf.RoundToInt(engineBar.value*100).ToString();
		steerValue.text = Mathf.RoundToInt(steerBar.value*100).ToString();
		brakesValue.text = Mathf.RoundToInt(brakesBar.value*100).ToString();		
		
		// Unlocked cars show upgrade rows; locked cars show the lock art and the purchase price
		// instead.
		if(UserPrefs.vehicleUnlockArray[UserPrefs.currentVehicle-1])
		{
			upgradesPanel.SetActive(true);
			lockedPanel.SetActive(false);
			lockSprite.SetActive(false);
			
			// Level 6 or more shows the maxed-out marker. Below that, the price index is level-1,
			// so a level of 0 would index -1, and a price array needs at least 5 entries for
			// levels 1–5.
			if(currentVehicle.engineCurrentUpgradeLevel < 6)
			{
				engineStatsPanel.SetActive(true);
				engineMaxedOut.SetActive(false);
				speedLevel.text = "LVL. " + currentVehicle.engineCurrentUpgradeLevel.ToString();
				speedUpgradePrice.text = currentVehicle.engineUpgradePrice[currentVehicle.engineCurrentUpgradeLevel-1].ToString();
			}
			else
			{
				engineStatsPanel.SetActive(false);
				engineMaxedOut.SetActive(true);
			}
			
			// The steer row is filled from the NOS level and price arrays, while `steerBar` above
			// uses the handling level.
			if(currentVehicle.NOSCurrentUpgradeLevel < 6)
			{
				steerStatsPanel.SetActive(true);
				steerMaxedOut.SetActive(false);
				steerLevel.text = "LVL. " + currentVehicle.NOSCurrentUpgradeLevel.ToString();
				steerUpgradePrice.text = currentVehicle.NOSUpgradePrice[currentVehicle.NOSCurrentUpgradeLevel-1].ToString();
			}
			else
			{
				steerStatsPanel.SetActive(false);
				steerMaxedOut.SetActive(true);
			}
			
			// The brakes row is filled from the health level and price arrays, while `brakesBar`
			// above uses the brake level.
			if(currentVehicle.healthCurrentUpgradeLevel < 6)
			{
				brakeStatsPanel.SetActive(true);
				brakesMaxedOut.SetActive(false);
				brakesLevel.text = "LVL. " + currentVehicle.healthCurrentUpgradeLevel.ToString();
				brakesUpgradePrice.text = currentVehicle.HealthUpgradePrice[currentVehicle.healthCurrentUpgradeLevel-1].ToString();
			}
			else
			{
				brakeStatsPanel.SetActive(false);
				brakesMaxedOut.SetActive(true);
			}
		}
		else
		{
			upgradesPanel.SetActive(false);
			lockedPanel.SetActive(true);
			lockSprite.SetActive(true);
			priceLabel.text = currentVehicle.price.ToString();
		}
	}
	
	/// <summary>
	/// Charges the price for the current level, bumps the level, redraws, then saves. It makes no
	/// coin or level check of its own; those checks live in `UpgradeEngine`, before the confirm
	/// state.
	/// </summary>
	public void ApplyEngineUpgrade()
	{
		int upgradePrice = VehicleManager.vehicleArray[UserPrefs.currentVehicle-1].engineUpgradePrice[VehicleManager.vehicleArray[UserPrefs.currentVehicle-1].engineCurrentUpgradeLevel-1];	
		GameManager.Instance.SubtractCoins(upgradePrice);
		VehicleManager.vehicleArray[UserPrefs.currentVehicle-1].engineCurrentUpgradeLevel++;
		SetVehicleStatus();
		SaveandLoad.Save();
	}
	
	/// <summary>
	/// Same commit pattern on the handling level and price array.
	/// </summary>
	public void ApplySteerUpgrade()
	{
		int upgradePrice = VehicleManager.vehicleArray[UserPrefs.currentVehicle-1].handlingUpgradePrice[VehicleManager.vehicleArray[UserPrefs.currentVehicle-1].handlingCurrentUpgradeLevel-1];	
		GameManager.Instance.SubtractCoins(upgradePrice);
		VehicleManager.vehicleArray[UserPrefs.currentVehicle-1].handlingCurrentUpgradeLevel++;
		SetVehicleStatus();
		SaveandLoad.Save();
	}
	
	/// <summary>
	/// Same commit pattern on the NOS level and price array.
	/// </summary>
	public void ApplyNOSUpgrade()
	{
		int upgradePrice = VehicleManager.vehicleArray[UserPrefs.currentVehicle-1].NOSUpgradePrice[VehicleManager.vehicleArray[UserPrefs.currentVehicle-1].NOSCurrentUpgradeLevel-1];	
		GameManager.Instance.SubtractCoins(upgradePrice);
		VehicleManager.vehicleArray[UserPrefs.currentVehicle-1].NOSCurrentUpgradeLevel++;
		SetVehicleStatus();
		SaveandLoad.Save();
	}
	
	/// <summary>
	/// Same commit pattern on the health level and price array.
	/// </summary>
	public void ApplyHealthUpgrade()
	{
		int upgradePrice = VehicleManager.vehicleArray[UserPrefs.currentVehicle-1].HealthUpgradePrice[VehicleManager.vehicleArray[UserPrefs.currentVehicle-1].healthCurrentUpgradeLevel-1];	
		GameManager.Instance.SubtractCoins(upgradePrice);
		VehicleManager.vehicleArray[UserPrefs.currentVehicle-1].healthCurrentUpgradeLevel++;
		SetVehicleStatus();
		SaveandLoad.Save();
	}
	
	/// <summary>
	/// Same commit pattern on the brake level and price array.
	/// </summary>
	public void ApplyBrakesUpgarde()
	{
		int upgradePrice = VehicleManager.vehicleArray[UserPrefs.currentVehicle-1].brakeUpgradePrice[VehicleManager.vehicleArray[UserPrefs.currentVehicle-1].brakeCurrentUpgradeLevel-1];	
		GameManager.Instance.SubtractCoins(upgradePrice);
		VehicleManager.vehicleArray[UserPrefs.currentVehicle-1].brakeCurrentUpgradeLevel++;
		SetVehicleStatus();
		SaveandLoad.Save();
	}

	
	/// <summary>
	/// Only opens a confirm state when the level is below 6 and coins cover the price. Short of
	/// coins, it loads the error popup prefab and sets its message on the `ErrorMsgController`
	/// found in the scene. Save runs in every case.
	/// </summary>
	public void UpgradeEngine()
	{
		if(VehicleManager.vehicleArray[UserPrefs.currentVehicle-1].engineCurrentUpgradeLevel < 6)
		{
			int upgradePrice = VehicleManager.vehicleArray[UserPrefs.currentVehicle-1].engineUpgradePrice[VehicleManager.vehicleArray[UserPrefs.currentVehicle-1].engineCurrentUpgradeLevel-1];	

			if(UserPrefs.totalCoins >= upgradePrice)
			{
				GameConstants.POPUP_MESSAGE = "Upgrade engine for "+upgradePrice+" coins?";
				GameManager.Instance.ChangeState(GameManager.GameState.CONFIRMENGINEUPGRADE);
			}
			else
			{				
				Instantiate(Resources.Load("MenusNew/SubMenusNew/ErrorMsgPopup"));
				FindObjectOfType<ErrorMsgController>().msg = "You need more coins to upgrade!";
			}
		}
		
		SaveandLoad.Save();
	}
	
	public void UpgradeSteer()
	{
		if(VehicleManager.vehicleArray[UserPrefs.currentVehicle-1].handlingCurrentUpgradeLevel < 6)
		{
			int upgradePrice = VehicleManager.vehicleArray[UserPrefs.currentVehicle-1].handlingUpgradePrice[VehicleManager.vehicleArray[UserPrefs.currentVehicle-1].handlingCurrentUpgradeLevel-1];	

			if(UserPrefs.totalCoins >= upgradePrice)
			{
				GameConstants.POPUP_MESSAGE = "Upgrade NOS for "+upgradePrice+" coins?";
				// Enough coins opens `CONFIRMSTEERINGUPGRADE` with the message built from the
				// handling price.
				GameManager.Instance.ChangeState(GameManager.GameState.CONFIRMSTEERINGUPGRADE);
			}
			else
			{
				// Stores the shortfall for the out-of-coins state; a price of 500 with 320 coins
				// gives 180.
				VehicleUpgradeMenuListener.CoinsNeeded = upgradePrice - UserPrefs.totalCoins;
				GameConstants.POPUP_MESSAGE = string.Format("You need {0} more coins to unlock. \n Buy more?", VehicleUpgradeMenuListener.CoinsNeeded);
				GameManager.Instance.ChangeState(GameManager.GameState.OUTOFCOINSWHEELUPGRADE);
			}
		}
		
		SaveandLoad.Save();
	}
	
	public void UpgradeBrakes()
	{
		// Checks the brake level and price but shows the same health-worded confirm text as
		// `UpgradeHealth`, with a different state.
		if(VehicleManager.vehicleArray[UserPrefs.currentVehicle-1].brakeCurrentUpgradeLevel < 6)
		{
			int upgradePrice = VehicleManager.vehicleArray[UserPrefs.currentVehicle-1].brakeUpgradePrice[VehicleManager.vehicleArray[UserPrefs.currentVehicle-1].brakeCurrentUpgradeLevel-1];	

			if(UserPrefs.totalCoins >= upgradePrice)
			{
				GameConstants.POPUP_MESSAGE = "Upgrade health for "+upgradePrice+" coins?";
				GameManager.Instance.ChangeState(GameManager.GameState.CONFIRMBRAKESUPGRADE);
			}
			else
			{
				// Same shortfall flow as `UpgradeSteer`, leading to the same out-of-coins state.
				VehicleUpgradeMenuListener.CoinsNeeded = upgradePrice - UserPrefs.totalCoins;
				GameConstants.POPUP_MESSAGE = string.Format("You need {0} more coins to unlock. \n Buy more?", VehicleUpgradeMenuListener.CoinsNeeded);
				GameManager.Instance.ChangeState(GameManager.GameState.OUTOFCOINSWHEELUPGRADE);
			}
		}
		
		SaveandLoad.Save();
	}

	public void UpgradeNOS()
	{
		// Same gate as `UpgradeEngine`, using the NOS level and price array.
		if(VehicleManager.vehicleArray[UserPrefs.currentVehicle-1].NOSCurrentUpgradeLevel < 6)
		{
			int upgradePrice = VehicleManager.vehicleArray[UserPrefs.currentVehicle-1].NOSUpgradePrice[VehicleManager.vehicleArray[UserPrefs.currentVehicle-1].NOSCurrentUpgradeLevel-1];	

			if(UserPrefs.totalCoins >= upgradePrice)
			{
				GameConstants.POPUP_MESSAGE = "Upgrade NOS for "+upgradePrice+" coins?";
				GameManager.Instance.ChangeState(GameManager.GameState.CONFIRMNOSUPGRADE);
			}
			else
			{				
				Instantiate(Resources.Load("MenusNew/SubMenusNew/ErrorMsgPopup"));
				FindObjectOfType<ErrorMsgController>().msg = "You need more coins to upgrade!";
			}
		}
		
		SaveandLoad.Save();
	}
	
	public void UpgradeHealth()
	{
		// Same gate as `UpgradeEngine`, using the health level and price array.
		if(VehicleManager.vehicleArray[UserPrefs.currentVehicle-1].healthCurrentUpgradeLevel < 6)
		{
			int upgradePrice = VehicleManager.vehicleArray[UserPrefs.currentVehicle-1].HealthUpgradePrice[VehicleManager.vehicleArray[UserPrefs.currentVehicle-1].healthCurrentUpgradeLevel-1];	

			if(UserPrefs.totalCoins >= upgradePrice)
			{
				GameConstants.POPUP_MESSAGE = "Upgrade health for "+upgradePrice+" coins?";
				GameManager.Instance.ChangeState(GameManager.GameState.CONFIRMHEALTHUPGRADE);
			}
			else
			{				
				Instantiate(Resources.Load("MenusNew/SubMenusNew/ErrorMsgPopup"));
				FindObjectOfType<ErrorMsgController>().msg = "You need more coins to upgrade!";
			}
		}
		
		SaveandLoad.Save();
	}
	
	
	public void BuyVehicle()
	{
		int price = VehicleManager.vehicleArray[UserPrefs.currentVehicle-1].price;		

		// Both branches switch to `VEHICLEUNLOCK`; only the branch with enough coins writes a new
		// `POPUP_MESSAGE`, so the other keeps whatever text was set last.
		if(UserPrefs.totalCoins >= price)
		{
			GameConstants.POPUP_MESSAGE = "Do you want to unlock \n this car for $ "+price+"?";
			GameManager.Instance.ChangeState(GameManager.GameState.VEHICLEUNLOCK);
		}
		else
		{
			GameManager.Instance.ChangeState(GameManager.GameState.VEHICLEUNLOCK);
		}
	}
	
	/// <summary>
	/// Marks the current car unlocked, saves and redraws without subtracting coins, and still logs
	/// the price as a coin resource event.
	/// </summary>
	public void UnlockVehicle()
	{
		int price = VehicleManager.vehicleArray[UserPrefs.currentVehicle-1].price;	
		UserPrefs.vehicleUnlockArray[UserPrefs.currentVehicle-1] = true;
		UserPrefs.Save();
		SetVehicleStatus();
		GAManager.Instance.LogResourceEvent(true, Constants.CURRENCY_TYPE_COIN, price, "Vehicle"+UserPrefs.currentVehicle+"Unlocked", "Level"+UserPrefs.currentLevel);

	}
	
	public void UnlockAllVehicle()
	{
		// Logs the currently selected vehicle number, then sets every unlock flag.
		GAManager.Instance.LogDesignEvent("VehicleSelectionMenu:Vehicle"+UserPrefs.currentVehicle+"Unlocked");

		for(int i = 0; i < UserPrefs.vehicleUnlockArray.Length; i++)
		{
			UserPrefs.vehicleUnlockArray[i] = true;
		}
		
		UserPrefs.Save();
		SetVehicleStatus();
	}

	/// <summary>
	/// The coin-charging unlock path: subtracts the price, sets the flag, saves, redraws and logs
	/// the same resource event as `UnlockVehicle`.
	/// </summary>
	public void VehiclePurchaseSuccessfull()
	{
		int price = VehicleManager.vehicleArray[UserPrefs.currentVehicle-1].price;		
		GameManager.Instance.SubtractCoins(price);
		UserPrefs.vehicleUnlockArray[UserPrefs.currentVehicle-1] = true;
		UserPrefs.Save();
		SetVehicleStatus();
		
		GAManager.Instance.LogResourceEvent(true, Constants.CURRENCY_TYPE_COIN, price, "Vehicle"+UserPrefs.currentVehicle+"Unlocked", "Level"+UserPrefs.currentLevel);
	}
}
