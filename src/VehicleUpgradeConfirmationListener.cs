/*
 * Confirmation popup for purchases in the vehicle menu, driven by GameManager's current state
 * rather than by fields. Start picks the message: for VEHICLEUNLOCK with too few coins it offers
 * more coins, otherwise it shows a shared popup message. YesClicked applies the upgrade that
 * matches the current state and returns to vehicle selection, while a vehicle unlock the player
 * cannot afford goes to the store. The message and the action agree only while the state stays
 * unchanged between Start and the button press.
 */
using UnityEngine;

public class VehicleUpgradeConfirmationListener : MonoBehaviour
{
	public UILabel msgLabel;
	// Use this for initialization
	void Start () {
		if( GameManager.Instance.GetCurrentGameState() == GameManager.GameState.VEHICLEUNLOCK )
		{
			// A balance equal to the price is enough, as in BuyVehicle. The check in YesClicked
			// must stay in step with this one.
			if( VehicleManager.vehicleArray[UserPrefs.currentVehicle-1].price > UserPrefs.totalCoins )
			{
				// currentVehicle is 1-based, hence the -1 when indexing vehicleArray.
				msgLabel.text = "You require "+VehicleManager.vehicleArray[UserPrefs.currentVehicle-1].price+" coins to buy this. Want to buy more coins?";
			}
			else{
				msgLabel.text = GameConstants.POPUP_MESSAGE;
			}
		} else {
			msgLabel.text = GameConstants.POPUP_MESSAGE;
		}

	}


	public void NoClicked()
	{
		// The previous state is read before ChangeState and written back after it, so closing this
		// popup keeps the earlier previous state.
		GameManager.GameState previousState = GameManager.Instance.GetPreviousGameState();
			GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.VEHICLESELECTIONMENU);
			GameManager.Instance.SetPreviousGameState(previousState);
	}

	public void YesClicked()
	{
		// OUTOFCOINSWHEELUPGRADE only closes the popup, and nothing is bought. A state not listed
		// in this chain leaves YesClicked doing nothing.
		if (GameManager.Instance.GetCurrentGameState () == GameManager.GameState.OUTOFCOINSWHEELUPGRADE) {
			GameManager.Instance.ChangeState (GameManager.GameState.VEHICLESELECTIONMENU);
		} else if (GameManager.Instance.GetCurrentGameState () == GameManager.GameState.CONFIRMENGINEUPGRADE) {
			FindObjectOfType<VehicleMenuManager> ().ApplyEngineUpgrade ();
			GameManager.Instance.ChangeState(GameManager.GameState.VEHICLESELECTIONMENU);
		} else if (GameManager.Instance.GetCurrentGameState () == GameManager.GameState.CONFIRMSTEERINGUPGRADE) {
			FindObjectOfType<VehicleMenuManager> ().ApplySteerUpgrade ();
			GameManager.Instance.ChangeState(GameManager.GameState.VEHICLESELECTIONMENU);
		} else if (GameManager.Instance.GetCurrentGameState () == GameManager.GameState.CONFIRMBRAKESUPGRADE) {
			FindObjectOfType<VehicleMenuManager> ().ApplyBrakesUpgarde ();
			GameManager.Instance.ChangeState(GameManager.GameState.VEHICLESELECTIONMENU);
		} else if (GameManager.Instance.GetCurrentGameState () == GameManager.GameState.CONFIRMNOSUPGRADE) {
			FindObjectOfType<VehicleMenuManager> ().ApplyNOSUpgrade ();
			GameManager.Instance.ChangeState(GameManager.GameState.VEHICLESELECTIONMENU);
		} else if (GameManager.Instance.GetCurrentGameState () == GameManager.GameState.CONFIRMHEALTHUPGRADE) {
			FindObjectOfType<VehicleMenuManager> ().ApplyHealthUpgrade ();
			GameManager.Instance.ChangeState(GameManager.GameState.VEHICLESELECTIONMENU);
		} else if (GameManager.Instance.GetCurrentGameState () == GameManager.GameState.CONFIRMCOLORUPGRADE) {
			// Color and wheel purchases go through static methods on VehicleUpgradeMenuListener,
			// not through VehicleMenuManager.
			VehicleUpgradeMenuListener.purchaseColor ();
			UserPrefs .isColorUpateDone =true ;
			GameManager.Instance.ChangeState(GameManager.GameState.VEHICLESELECTIONMENU);
		} else if (GameManager.Instance.GetCurrentGameState () == GameManager.GameState.CONFIRMWHEELUPGRADE) {
			VehicleUpgradeMenuListener.purchaseWheel ();
			GameManager.Instance.ChangeState(GameManager.GameState.VEHICLESELECTIONMENU);
		}else if( GameManager.Instance.GetCurrentGameState() == GameManager.GameState.VEHICLEUNLOCK )
		{
			// With a 1000-coin vehicle, 999 coins sends the player to the store, while 1000
			// completes the purchase.
			if( VehicleManager.vehicleArray[UserPrefs.currentVehicle-1].price > UserPrefs.totalCoins )
			{                          
				GameManager.Instance.ChangeState(GameManager.GameState.STORE);
			}
			else{
				FindObjectOfType<VehicleMenuManager>().VehiclePurchaseSuccessfull();
				GameManager.Instance.ChangeState(GameManager.GameState.VEHICLESELECTIONMENU);
			}
		}
	}
}
