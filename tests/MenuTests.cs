/*
 * Drives the menus scene through its buttons and checks what each press leaves behind: labels and
 * sprites, the game state, which listener objects exist, saved preferences and the console log.
 * Each test starts from Play.Menus, calls a listener method directly, then calls host.Step so the
 * state change reaches the scene before the assertions run. Purchases go through Billing, which
 * answers unpaid unless a test calls AnswerPaid(true), and every such switch is undone in a
 * finally so later tests see the unpaid answer again. Several assertions expect the progress
 * defaults, such as zero coins and one unlocked level, at the start of a test.
 */
using System;
using UnityEngine;
using Xunit;
using State = GameManager.GameState;

public class MenuTests
{
	[Fact]
	public void MainMenu ()
	{
		EngineHost host = Play.Menus ();
		MainMenuEventListner menu = Play.Find<MainMenuEventListner> ();
		UserPrefs.totalCoins = 1234;
		// The coin label takes the new total only after a frame, so the Step must come between
		// setting the coins and reading the label.
		host.Step ();
		Assert.Equal ("1234", menu.coinsLabel.text);
		// Output captures what the four buttons write to the console, so the ad answer and the
		// links they open can be checked.
		string log = Play.Output (() => {
			menu.AddFreeCoins ();
			menu.MoreGames ();
			menu.Fb ();
			menu.Tweet ();
		});
		// With no rewarded video to show, the free-coins button grants nothing and the total stays
		// at 1234.
		Assert.Contains ("Ad: no rewarded video here", log);
		Assert.Equal (1234, UserPrefs.totalCoins);
		Assert.Contains ("OpenURL: market://search?q=brilaro", log);
		Assert.Contains ("OpenURL: http://www.facebook.com/100000000000000", log);
		Assert.Contains ("OpenURL: http://www.twitter.com/Brilaro", log);

		// Opening the share panel swaps the button sprite, moves the panel to y -0.8 and disables
		// the button's collider, so the button can't be pressed again while the panel is out.
		menu.ShowSharePanel ();
		Assert.Equal ("share-p", Play.Sprite (menu.SocialBtn));
		Assert.Equal (-0.8f, menu.socialPanel.transform.position.y, 4);
		Assert.False (menu.SocialBtn.GetComponent<BoxCollider> ().enabled);
		// A tap followed by a frame closes the panel: the sprite, the panel's y of 0 and the
		// collider all come back.
		host.Tap ();
		host.Step ();
		Assert.Equal ("share-up", Play.Sprite (menu.SocialBtn));
		Assert.Equal (0f, menu.socialPanel.transform.position.y, 4);
		Assert.True (menu.SocialBtn.GetComponent<BoxCollider> ().enabled);

		// The store opens straight from the settings state, and opening it removes the settings
		// listener from the scene.
		menu.ShowSettings ();
		host.Step ();
		Assert.Equal (State.LEVELSETTINGS, Play.State);
		menu.ShowShopMenu ();
		host.Step ();
		Assert.Equal (State.STORE, Play.State);
		Assert.Null (Play.Find<LevelSettingsMenuEventListner> ());
		Assert.NotNull (Play.Find<StoreMenuEventListner> ());
		// Play leaves both the store and the main menu behind, so only the level selection
		// listener remains.
		menu.Play ();
		host.Step ();
		Assert.Equal (State.LEVELSELECTIONMENU, Play.State);
		Assert.Null (Play.Find<StoreMenuEventListner> ());
		Assert.Null (Play.Find<MainMenuEventListner> ());
		Assert.NotNull (Play.Find<LevelSelectionMenuManager> ());
	}

	[Fact]
	public void Settings ()
	{
		EngineHost host = Play.Menus ();
		Play.Find<MainMenuEventListner> ().ShowSettings ();
		// The total is set after ShowSettings but before the frame, so the label reads 77 only if
		// the settings menu reads the total on that Step.
		UserPrefs.totalCoins = 77;
		host.Step ();
		LevelSettingsMenuEventListner settings = Play.Find<LevelSettingsMenuEventListner> ();
		Assert.Equal ("77", settings.coinsLabel.text);
		Assert.Equal ("sound-on", Play.Sprite (settings.soundBtn));
		Assert.Equal ("touch-select", Play.Sprite (settings.touchControl));
		// Turning sound off updates the flag, the saved isSound key, the sprite and the listener
		// volume together, while the button's click-sound component stays enabled.
		settings.ToggleSound ();
		Assert.False (UserPrefs.isSound);
		Assert.Equal (0, PlayerPrefs.GetInt ("isSound", 1));
		Assert.Equal ("sound-off", Play.Sprite (settings.soundBtn));
		Assert.Equal (0, AudioListener.volume);
		Assert.True (settings.soundBtn.GetComponent<UIPlaySound> ().enabled);
		settings.ToggleSound ();
		Assert.True (UserPrefs.isSound);
		Assert.Equal (1, AudioListener.volume);
		// Steering sets the accelerometer factor to 0 and swaps both control sprites, with the
		// touch one changing to its left-right look.
		settings.ChangeControlToSteer ();
		Assert.Equal (0, UserPrefs.accelerometerFactor);
		Assert.Equal ("steering-select", Play.Sprite (settings.steerControl));
		Assert.Equal ("left-right-control", Play.Sprite (settings.touchControl));

		settings.ShowShopMenu ();
		host.Step ();
		Assert.Equal (State.STORE, Play.State);
		// Back from the store returns to the state it was opened from, here the settings and not
		// the main menu.
		Play.Find<StoreMenuEventListner> ().BackBtn ();
		host.Step ();
		Assert.Equal (State.LEVELSETTINGS, Play.State);
		Play.Find<LevelSettingsMenuEventListner> ().HideMenu ();
		host.Step ();
		Assert.Equal (State.MAINMENU, Play.State);
		Assert.Null (Play.Find<LevelSettingsMenuEventListner> ());
		Assert.NotNull (Play.Find<MainMenuEventListner> ());
	}

	/// <summary>
	/// Finds a level button by its level number, which is its object's name, just as Play.Vehicles
	/// does.
	/// </summary>
	static LevelSelectionMenuListnerNew Button (int level)
	{
		return GameObject.Find (level.ToString ()).GetComponent<LevelSelectionMenuListnerNew> ();
	}

	[Fact]
	public void LevelSelection ()
	{
		EngineHost host = Play.Menus ();
		// Three levels are unlocked, level 1 has three stars and level 2 has one, and level 2 is
		// selected.
		UserPrefs.unlockLevelsArrays [0] = 3;
		UserPrefs.starsAgainstLevel [0] = 3;
		UserPrefs.starsAgainstLevel [1] = 1;
		UserPrefs.currentLevel = 2;
		Play.Find<MainMenuEventListner> ().Play ();
		host.Step ();
		// The middle star has its own star1 sprite names, so three stars read fill, star1-fill,
		// fill and one star reads fill, star1-empty, empty.
		Assert.Equal (new[] { "star-fill", "star1-fill", "star-fill" }, Array.ConvertAll (Button (1).Stars, s => s.GetComponent<UISprite> ().spriteName));
		Assert.Equal (new[] { "star-fill", "star1-empty", "star-empty" }, Array.ConvertAll (Button (2).Stars, s => s.GetComponent<UISprite> ().spriteName));
		// Level 3 is the last unlocked level, so its lock is hidden, while level 4 is still
		// locked.
		Assert.False (Button (3).lockedSprite.activeSelf);
		Assert.True (Button (4).lockedSprite.activeSelf);
		Assert.True (Button (2).SelectedSprite.activeSelf);
		Assert.False (Button (3).SelectedSprite.activeSelf);

		// OnClick is sent as the UI would send it. Picking an unlocked level selects it, saves
		// currentLevel and moves the highlight.
		Button (3).gameObject.SendMessage ("OnClick");
		host.Step ();
		Assert.Equal (3, UserPrefs.currentLevel);
		Assert.Equal (3, PlayerPrefs.GetInt ("currentLevel", 0));
		Assert.True (Button (3).SelectedSprite.activeSelf);
		Assert.False (Button (2).SelectedSprite.activeSelf);
		// Level 4, the first locked level, offers to unlock it with coins. Level 5 only shows an
		// error and leaves the selection at 3.
		Button (4).gameObject.SendMessage ("OnClick");
		host.Step ();
		Assert.Equal (State.LOCKEDLEVELUNLOCK, Play.State);
		Assert.NotNull (Play.Find<LevelBuyCoinListener> ());
		Button (5).gameObject.SendMessage ("OnClick");
		host.Step ();
		Assert.Equal ("Unlock previous levels first!", Play.Find<ErrorMsgController> ().msgLabel.text);
		Assert.Equal (3, UserPrefs.currentLevel);

		LevelSelectionMenuManager menu = Play.Find<LevelSelectionMenuManager> ();
		// The three pages wrap: left from page 0 goes to page 2, and two moves right from there
		// pass page 0 and land on page 1.
		Assert.True (menu.panels [0].activeSelf);
		menu.LeftPanel ();
		Assert.True (menu.panels [2].activeSelf);
		Assert.False (menu.panels [0].activeSelf);
		menu.RightPanel ();
		menu.RightPanel ();
		Assert.True (menu.panels [1].activeSelf);
		// Unlock all, Shop and Back each change the state. Back returns to the main menu and
		// removes this menu.
		menu.UnlockAllLevels ();
		host.Step ();
		Assert.Equal (State.UNLOCKALLLEVELS, Play.State);
		menu.Shop ();
		host.Step ();
		Assert.Equal (State.STORE, Play.State);
		menu.Back ();
		host.Step ();
		Assert.Equal (State.MAINMENU, Play.State);
		Assert.Null (Play.Find<LevelSelectionMenuManager> ());
		Assert.NotNull (Play.Find<MainMenuEventListner> ());
	}

	[Fact]
	public void LevelSelectionOpensOnThePageOfTheLastUnlockedLevel ()
	{
		EngineHost host = Play.Menus ();
		// With 9 levels unlocked, the menu opens on the second page with the drag panel at x
		// -1680. The unlock-all button shows because not every level is open.
		UserPrefs.unlockLevelsArrays [0] = 9;
		UserPrefs.currentLevel = 10;
		Play.Find<MainMenuEventListner> ().Play ();
		host.Step ();
		LevelSelectionMenuManager menu = Play.Find<LevelSelectionMenuManager> ();
		Assert.True (menu.panels [1].activeSelf);
		Assert.False (menu.panels [0].activeSelf);
		Assert.True (menu.unlockAllBtn.activeSelf);
		Assert.Equal (-1680f, menu.dragPanel.transform.localPosition.x);
		menu.Back ();
		host.Step ();
		// After Back and Play build the menu again with all 24 levels unlocked, it opens on the
		// third page at x -2940 and hides the unlock-all button.
		UserPrefs.unlockLevelsArrays [0] = 24;
		UserPrefs.currentLevel = 20;
		Play.Find<MainMenuEventListner> ().Play ();
		host.Step ();
		menu = Play.Find<LevelSelectionMenuManager> ();
		Assert.True (menu.panels [2].activeSelf);
		Assert.False (menu.unlockAllBtn.activeSelf);
		Assert.Equal (-2940f, menu.dragPanel.transform.localPosition.x);
	}

	[Fact]
	public void BuyAllLevels ()
	{
		EngineHost host = Play.Menus ();
		Play.Find<MainMenuEventListner> ().Play ();
		host.Step ();
		LevelSelectionMenuManager menu = Play.Find<LevelSelectionMenuManager> ();
		menu.UnlockAllLevels ();
		host.Step ();
		// Yes with the unpaid answer logs the refused product, closes the popup, returns to level
		// selection and leaves one level unlocked.
		string log = Play.Output (() => Play.Find<LevelBuyCoinListener> ().YesBtnOnBuyCoinClicked ());
		host.Step ();
		Assert.Contains ("Billing: com.brilaro.police.chase.adventure.sim3d.unlockalllevels not paid", log);
		Assert.Equal (State.LEVELSELECTIONMENU, Play.State);
		Assert.Null (Play.Find<LevelBuyCoinListener> ());
		Assert.Equal (1, UserPrefs.unlockLevelsArrays [0]);

		menu.UnlockAllLevels ();
		host.Step ();
		// No closes the popup and returns to level selection in the same way.
		Play.Find<LevelBuyCoinListener> ().NoBtnOnBuyCoin ();
		host.Step ();
		Assert.Equal (State.LEVELSELECTIONMENU, Play.State);
		Assert.Null (Play.Find<LevelBuyCoinListener> ());

		menu.UnlockAllLevels ();
		host.Step ();
		// With the paid answer, the purchase unlocks all 24 levels and saves the count under
		// unlockLevels0 without needing a frame.
		Billing.AnswerPaid (true);
		try {
			Play.Find<LevelBuyCoinListener> ().YesBtnOnBuyCoinClicked ();
		} finally {
			Billing.AnswerPaid (false);
		}
		Assert.Equal (24, UserPrefs.unlockLevelsArrays [0]);
		Assert.Equal (24, PlayerPrefs.GetInt ("unlockLevels0", 0));
	}

	[Fact]
	public void Store ()
	{
		EngineHost host = Play.Menus ();
		Play.Find<MainMenuEventListner> ().ShowShopMenu ();
		host.Step ();
		StoreMenuEventListner store = Play.Find<StoreMenuEventListner> ();
		// The five packs' price and coin labels, in order, with the coin counts written with
		// thousands separators.
		string[] prices = { "$0.99", "$2.99", "$4.99", "$9.99", "$29.99" };
		string[] coins = { "5,000", "16,000", "28,000", "60,000", "200,000" };
		for (int i = 0; i < 5; i++) {
			Assert.Equal (prices [i], store.arrayOfCoins [i].packageAmountlbl.text);
			Assert.Equal (coins [i], store.arrayOfCoins [i].PackageCoinslbl.text);
		}
		// These are the five pack buttons, the fourth under its own method name. Each pack logs
		// one of LevelBuyCoinListener's product identifiers.
		Action buyAll = () => {
			store.coinsPackage1Pressed ();
			store.coinsPackage2Pressed ();
			store.coinsPackage3Pressed ();
			store.bcoinsPackage4Pressed ();
			store.coinsPackage5Pressed ();
		};
		string log = Play.Output (buyAll);
		foreach (string id in LevelBuyCoinListener.productIdentifiers)
			Assert.Contains ("Billing: " + id + " not paid", log);
		// While unpaid, none of the five packs adds coins.
		Assert.Equal (0, UserPrefs.totalCoins);
		Billing.AnswerPaid (true);
		try {
			store.coinsPackage2Pressed ();
			// Pack 2 alone adds its 16,000 coins.
			Assert.Equal (16000, UserPrefs.totalCoins);
			buyAll ();
		} finally {
			Billing.AnswerPaid (false);
		}
		// The second round adds all five packs: 5,000 + 16,000 + 28,000 + 60,000 + 200,000 =
		// 309,000. On top of the earlier 16,000 that makes 325,000, which the top label shows
		// without separators after a frame.
		Assert.Equal (16000 + 309000, UserPrefs.totalCoins);
		host.Step ();
		Assert.Equal ("325000", store.coinslbl.text);
		store.BackBtn ();
		host.Step ();
		Assert.Equal (State.MAINMENU, Play.State);
		Assert.Null (Play.Find<StoreMenuEventListner> ());
	}

	[Fact]
	public void VehicleSelection ()
	{
		EngineHost host = Play.Menus ();
		VehicleMenuManager menu = Play.Vehicles (host);
		host.Step ();
		// Vehicle 1 is at engine level 1, so the bar is a quarter full and its label reads 25.
		Assert.Equal (0.25f, menu.engineBar.value);
		Assert.Equal ("25", menu.engineValue.text);
		Assert.Equal ("LVL. 1", menu.speedLevel.text);
		Assert.Equal ("500", menu.speedUpgradePrice.text);
		Assert.Equal ("600", menu.steerUpgradePrice.text);
		Assert.True (menu.upgradesPanel.activeSelf);
		Assert.False (menu.lockedPanel.activeSelf);

		// Vehicle numbers in UserPrefs start at 1 while the vehicles array starts at 0, so vehicle
		// 2 is vehicles[1]. Vehicle 2 is locked, so the locked panel with its price replaces the
		// upgrades.
		menu.NextVehicle ();
		host.Step ();
		Assert.Equal (2, UserPrefs.currentVehicle);
		Assert.True (menu.vehicles [1].vehicle.activeSelf);
		Assert.False (menu.vehicles [0].vehicle.activeSelf);
		Assert.True (menu.lockedPanel.activeSelf);
		Assert.False (menu.upgradesPanel.activeSelf);
		Assert.Equal ("5000", menu.priceLabel.text);
		// Play on a locked vehicle opens the unlock state instead of the race.
		menu.Play ();
		host.Step ();
		Assert.Equal (State.VEHICLEUNLOCK, Play.State);
		// The list wraps both ways: two steps back from vehicle 2 reach vehicle 4, and one step on
		// from 4 returns to 1.
		menu.PreviousVehicle ();
		menu.PreviousVehicle ();
		host.Step ();
		Assert.Equal (4, UserPrefs.currentVehicle);
		Assert.Equal ("30000", menu.priceLabel.text);
		menu.NextVehicle ();
		host.Step ();
		Assert.Equal (1, UserPrefs.currentVehicle);
		Assert.True (menu.vehicles [0].vehicle.activeSelf);

		// The three tabs show one panel at a time, and each one hides the panel shown before it.
		menu.PaintPanel ();
		Assert.True (menu.paintPanel.activeSelf);
		Assert.False (menu.upgradesPanel.activeSelf);
		menu.WheelsPanel ();
		Assert.True (menu.wheelPanel.activeSelf);
		Assert.False (menu.paintPanel.activeSelf);
		menu.UpgradePanel ();
		Assert.True (menu.upgradesPanel.activeSelf);
		Assert.False (menu.wheelPanel.activeSelf);

		// Unpaid, buy-all logs its product and Restore finds nothing, so vehicle 2 stays locked.
		// Paid, every vehicle unlocks.
		string log = Play.Output (() => {
			menu.BuyAll ();
			menu.Restore ();
		});
		Assert.Contains ("Billing: YOUR_UNLOCK_ALL_PRODUCT_ID not paid", log);
		Assert.Contains ("Billing: nothing to restore", log);
		Assert.False (UserPrefs.vehicleUnlockArray [1]);
		Billing.AnswerPaid (true);
		try {
			menu.BuyAll ();
		} finally {
			Billing.AnswerPaid (false);
		}
		Assert.All (UserPrefs.vehicleUnlockArray, Assert.True);

		// Back goes to level selection and removes the vehicle menu.
		menu.Back ();
		host.Step ();
		Assert.Equal (State.LEVELSELECTIONMENU, Play.State);
		Assert.Null (Play.Find<VehicleMenuManager> ());
	}

	[Fact]
	public void VehicleUpgradesInTheMenu ()
	{
		EngineHost host = Play.Menus ();
		VehicleMenuManager menu = Play.Vehicles (host);
		// The total is exactly the 500 price. Confirming pays it down to 0, raises the engine to
		// level 2, saves vehicle0engine and redraws the label and the bar at half full.
		UserPrefs.totalCoins = 500;
		menu.UpgradeEngine ();
		host.Step ();
		Assert.Equal (State.CONFIRMENGINEUPGRADE, Play.State);
		Assert.Equal ("Upgrade engine for 500 coins?", Play.Find<VehicleUpgradeConfirmationListener> ().msgLabel.text);
		Play.Find<VehicleUpgradeConfirmationListener> ().YesClicked ();
		host.Step ();
		Assert.Equal (0, UserPrefs.totalCoins);
		Assert.Equal (2, VehicleManager.vehicleArray [0].engineCurrentUpgradeLevel);
		Assert.Equal (2, PlayerPrefs.GetInt ("vehicle0engine", 0));
		Assert.Equal ("LVL. 2", menu.speedLevel.text);
		Assert.Equal (0.5f, menu.engineBar.value);
		Assert.Equal (State.VEHICLESELECTIONMENU, Play.State);

		// With 0 coins, the NOS upgrade only shows an error, while steering opens an out-of-coins
		// popup whose text carries the shortfall held in CoinsNeeded.
		menu.UpgradeNOS ();
		host.Step ();
		Assert.Equal ("You need more coins to upgrade!", Play.Find<ErrorMsgController> ().msgLabel.text);
		menu.UpgradeSteer ();
		host.Step ();
		Assert.Equal (State.OUTOFCOINSWHEELUPGRADE, Play.State);
		Assert.Equal (400, VehicleUpgradeMenuListener.CoinsNeeded);
		Assert.Equal ("You need 400 more coins to unlock. \n Buy more?", Play.Find<VehicleUpgradeConfirmationListener> ().msgLabel.text);
		// Yes on the out-of-coins popup returns to the vehicle menu and leaves NOS at level 1.
		Play.Find<VehicleUpgradeConfirmationListener> ().YesClicked ();
		host.Step ();
		Assert.Equal (State.VEHICLESELECTIONMENU, Play.State);
		Assert.Null (Play.Find<VehicleUpgradeConfirmationListener> ());
		Assert.Equal (1, VehicleManager.vehicleArray [0].NOSCurrentUpgradeLevel);

		// At engine level 6 the upgrade does nothing even with coins to spare, and the state is
		// unchanged without a frame. Moving away and back redraws the vehicle, so the maxed-out
		// badge replaces the engine stats.
		VehicleManager.vehicleArray [0].engineCurrentUpgradeLevel = 6;
		UserPrefs.totalCoins = 100000;
		menu.UpgradeEngine ();
		Assert.Equal (State.VEHICLESELECTIONMENU, Play.State);
		menu.NextVehicle ();
		menu.PreviousVehicle ();
		host.Step ();
		Assert.True (menu.engineMaxedOut.activeSelf);
		Assert.False (menu.engineStatsPanel.activeSelf);
	}

	[Fact]
	public void ConfirmationPopup ()
	{
		EngineHost host = Play.Menus ();
		VehicleMenuManager menu = Play.Vehicles (host);
		// Vehicle 2 costs 5000, one coin more than is held, so Play asks to buy coins. Yes opens
		// the store without unlocking, and Back from the store returns to the vehicle menu.
		menu.NextVehicle ();
		UserPrefs.totalCoins = 4999;
		menu.Play ();
		host.Step ();
		VehicleUpgradeConfirmationListener confirm = Play.Find<VehicleUpgradeConfirmationListener> ();
		Assert.Equal ("You require 5000 coins to buy this. Want to buy more coins?", confirm.msgLabel.text);
		confirm.YesClicked ();
		host.Step ();
		Assert.Equal (State.STORE, Play.State);
		Assert.False (UserPrefs.vehicleUnlockArray [1]);
		Play.Find<StoreMenuEventListner> ().BackBtn ();
		host.Step ();
		Assert.Equal (State.VEHICLESELECTIONMENU, Play.State);

		// With exactly 5000, the popup offers the unlock. Yes spends all 5000, saves
		// vehicleUnlock1 for vehicle 2 and shows its upgrades.
		UserPrefs.totalCoins = 5000;
		menu.Play ();
		host.Step ();
		confirm = Play.Find<VehicleUpgradeConfirmationListener> ();
		Assert.Equal ("Do you want to unlock \n this car for $ 5000?", confirm.msgLabel.text);
		confirm.YesClicked ();
		host.Step ();
		Assert.True (UserPrefs.vehicleUnlockArray [1]);
		Assert.Equal (1, PlayerPrefs.GetInt ("vehicleUnlock1", 0));
		Assert.Equal (0, UserPrefs.totalCoins);
		Assert.Equal (State.VEHICLESELECTIONMENU, Play.State);
		Assert.Null (Play.Find<VehicleUpgradeConfirmationListener> ());
		Assert.True (menu.upgradesPanel.activeSelf);

		// No on a health upgrade spends nothing and closes the popup, and the previous state is
		// the vehicle menu too.
		UserPrefs.totalCoins = 1000;
		menu.UpgradeHealth ();
		host.Step ();
		Assert.Equal (State.CONFIRMHEALTHUPGRADE, Play.State);
		Play.Find<VehicleUpgradeConfirmationListener> ().NoClicked ();
		host.Step ();
		Assert.Equal (State.VEHICLESELECTIONMENU, Play.State);
		Assert.Equal (State.VEHICLESELECTIONMENU, GameManager.Instance.GetPreviousGameState ());
		Assert.Equal (1000, UserPrefs.totalCoins);
		Assert.Null (Play.Find<VehicleUpgradeConfirmationListener> ());
	}

	[Fact]
	public void EachConfirmAppliesOnceAndGoesBack ()
	{
		EngineHost host = Play.Menus ();
		VehicleMenuManager menu = Play.Vehicles (host);
		// Each entry opens a confirmation and reads a value that a confirmed purchase changes.
		// That value is an upgrade level, or for paint and wheels the coins spent out of 100000.
		VehicleClass.Vehicle car = VehicleManager.vehicleArray [0];
		var upgrades = new (Action open, Func<int> level)[] {
			(menu.UpgradeEngine, () => car.engineCurrentUpgradeLevel),
			(menu.UpgradeSteer, () => car.handlingCurrentUpgradeLevel),
			(menu.UpgradeBrakes, () => car.brakeCurrentUpgradeLevel),
			(menu.UpgradeNOS, () => car.NOSCurrentUpgradeLevel),
			(menu.UpgradeHealth, () => car.healthCurrentUpgradeLevel),
			(() => GameManager.Instance.ChangeState (State.CONFIRMCOLORUPGRADE), () => 100000 - UserPrefs.totalCoins),
			(() => GameManager.Instance.ChangeState (State.CONFIRMWHEELUPGRADE), () => 100000 - UserPrefs.totalCoins)
		};
		foreach (var upgrade in upgrades) {
			// The coins are reset every round, so each purchase is affordable and the spent
			// measure starts from zero.
			UserPrefs.totalCoins = 100000;
			upgrade.open ();
			host.Step ();
			// The value is read after the popup opens and before Yes, so any change can only come
			// from the confirmation.
			int level = upgrade.level ();
			VehicleUpgradeConfirmationListener confirm = Play.Find<VehicleUpgradeConfirmationListener> ();
			confirm.YesClicked ();
			// The state returns at once on Yes, but the popup object is gone only after the next
			// frame.
			Assert.Equal (State.VEHICLESELECTIONMENU, Play.State);
			host.Step ();
			Assert.Null (Play.Find<VehicleUpgradeConfirmationListener> ());
			Assert.NotEqual (level, upgrade.level ());
		}
		// Confirming paint sets the colour-update flag. The coins were reset before the last
		// round, so the 1500 is the wheel upgrade's price alone.
		Assert.True (UserPrefs.isColorUpateDone);
		Assert.Equal (1500, 100000 - UserPrefs.totalCoins);
	}

	[Fact]
	public void CarStand ()
	{
		EngineHost host = Play.Menus ();
		Play.Vehicles (host);
		Transform stand = Play.Find<RotateCarStand> ().transform;
		// The stand's heading about the vertical axis, in degrees, taken from its forward vector.
		Func<double> angle = () => Math.Atan2 (stand.forward.x, stand.forward.z) * 180 / Math.PI;
		double start = angle ();
		// One second of frames turns the stand by 10 degrees, checked to two decimals.
		host.Run (1);
		Assert.Equal (10, angle () - start, 2);
	}
}
