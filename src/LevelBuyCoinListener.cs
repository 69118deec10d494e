/*
 * A prompt offering the unlock-all-levels purchase: Yes asks GameManager to buy it, and either
 * button goes back to level selection. The two static arrays pair coin amounts with store product
 * IDs by index, largest pack first.
 */
using UnityEngine;

public class LevelBuyCoinListener : MonoBehaviour {

	public	UILabel	msgLabel;
	public static int[]	productIdentifiersAmount = new int[] {200000,60000,28000,16000,5000};
	public static string[] productIdentifiers 		= new string[] {
		"com.brilaro.police.chase.adventure.sim3d.200000gold",
		"com.brilaro.police.chase.adventure.sim3d.60000gold",
		"com.brilaro.police.chase.adventure.sim3d.28000gold",
		"com.brilaro.police.chase.adventure.sim3d.16000gold",
		"com.brilaro.police.chase.adventure.sim3d.5000gold" };
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public	void	YesBtnOnBuyCoinClicked()
	{
		// The menu changes state right after the request and does not wait for a purchase result.
		GameManager.Instance.PurchasePackage("com.brilaro.police.chase.adventure.sim3d.unlockalllevels");

		GameManager.Instance.ChangeState(GameManager.GameState.LEVELSELECTIONMENU);
	}
	
	public	void	NoBtnOnBuyCoin()
	{
		GameManager.Instance.ChangeState(GameManager.GameState.LEVELSELECTIONMENU);		
	}
}
