/*
 * Store screen that shows the player's coins and five coin packs; each pack button asks
 * GameManager to buy its product. CoinsDetail pairs a pack's coin label with its price label.
 * arrayOfCoins must hold five entries, from index 0 for the smallest pack up to index 4 for the
 * largest. Back returns to the previous state, except after vehicle unlock, when it goes to
 * vehicle selection.
 */
using UnityEngine;

//top3-coins-price package coins amount
[System.Serializable]
public class CoinsDetail
{
	public	UILabel	PackageCoinslbl;
	public	UILabel	packageAmountlbl;
}

public class StoreMenuEventListner : MonoBehaviour {

	public	CoinsDetail[]	arrayOfCoins;
	public	UILabel		coinslbl;
	// Use this for initialization
	void Start () 
	{
		coinslbl.text = UserPrefs.totalCoins.ToString();

		// Labels are filled with fixed text rather than read from the store, and follow the same
		// order as the purchase buttons.
		arrayOfCoins[4].packageAmountlbl.GetComponent<UILabel>().text = "$29.99";
		arrayOfCoins[4].PackageCoinslbl.GetComponent<UILabel>().text = "200,000";
		
		arrayOfCoins[3].packageAmountlbl.GetComponent<UILabel>().text = "$9.99";
		arrayOfCoins[3].PackageCoinslbl.GetComponent<UILabel>().text = "60,000";
		
		arrayOfCoins[2].packageAmountlbl.GetComponent<UILabel>().text = "$4.99";
		arrayOfCoins[2].PackageCoinslbl.GetComponent<UILabel>().text = "28,000";
		
		arrayOfCoins[1].packageAmountlbl.GetComponent<UILabel>().text = "$2.99";
		arrayOfCoins[1].PackageCoinslbl.GetComponent<UILabel>().text = "16,000";
		
		arrayOfCoins[0].packageAmountlbl.GetComponent<UILabel>().text = "$0.99";
		arrayOfCoins[0].PackageCoinslbl.GetComponent<UILabel>().text = "5,000";
		
	}
			
	void OnDestroy()
	{
	}
	
	public void BackBtn()
	{
		Destroy(gameObject);
		Resources.UnloadUnusedAssets();
		// When the previous state was VEHICLEUNLOCK, vehicle selection is opened instead of going
		// back to it.
		if(GameManager.Instance.GetPreviousGameState() != GameManager.GameState.VEHICLEUNLOCK)
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.Instance.GetPreviousGameState());
		else
			GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.VEHICLESELECTIONMENU);
	}
	
	//if package was bought Coins will be added to user account inside Coinspackage script
	public	void	coinsPackage1Pressed()
	{
		Debug.LogError("button1pressed");
		GameManager.Instance.PurchasePackage("com.brilaro.police.chase.adventure.sim3d.5000gold");
	}
	public	void	coinsPackage2Pressed()
	{
	   GameManager.Instance.PurchasePackage("com.brilaro.police.chase.adventure.sim3d.16000gold");
	}
	public	void	coinsPackage3Pressed()
	{
		GameManager.Instance.PurchasePackage("com.brilaro.police.chase.adventure.sim3d.28000gold");
	}
	
	public	void	bcoinsPackage4Pressed()
	{
		GameManager.Instance.PurchasePackage("com.brilaro.police.chase.adventure.sim3d.60000gold");
	}
	
	
	public	void	coinsPackage5Pressed()
	{
		GameManager.Instance.PurchasePackage("com.brilaro.police.chase.adventure.sim3d.200000gold");
	}
	
	
	
	// Update is called once per frame
	void Update () 
	{
		// Redrawn every frame so that coins added after a purchase show without a call to
		// updateCoions.
		coinslbl.text = UserPrefs.totalCoins.ToString();
	}
	
	public	void	updateCoions(){
		coinslbl.text = UserPrefs.totalCoins.ToString();
	}
}
