using UnityEngine;
using GameAnalyticsSDK;

/// <summary>
/// Main menu: play, settings, shop, free coins, and a share panel that slides down to reveal social
/// links.
/// </summary>
public class MainMenuEventListner : MonoBehaviour 
{
		
	public GameObject	socialPanel;
	
	public GameObject	SocialBtn;
	
	bool		isSharePanelShown = false;
	float		sharePanelY;
	public UILabel coinsLabel;
	
	// Use this for initialization
	void Start () 
	{
		sharePanelY = socialPanel.transform.position.y;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// While the panel is open, any press closes it and re-enables the share button's collider,
		// which was turned off to stop a second open.
		if(isSharePanelShown == true && Input.GetMouseButton(0))
		{
			isSharePanelShown = false;
			socialBtnAction(false);
			SocialBtn.GetComponent<BoxCollider>().enabled = true;
		}
		coinsLabel.text = UserPrefs.totalCoins.ToString();
	}
	
	
	// start level pressed
	public void Play()
	{
		
		// send event to GA                                
		GAManager.Instance.LogDesignEvent("MainMenu:Play");
		// The click sound is played here directly, gated on isSound, since this path does not go
		// through ChangeState.
		MenuManager.Instance.SwitchNextMenu();
		if(UserPrefs.isSound){
		SoundManager.Instance.gamePlayEffectsSource.PlayOneShot(SoundManager.Instance.buttonClickSound);
		}
	}
	
	// settings button pressed
	public void ShowSettings()
	{
		// send event to GA                                
		GAManager.Instance.LogDesignEvent("MainMenu:Settings");
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELSETTINGS);
	}
	public void ShowSharePanel()
	{
		if(isSharePanelShown == false)
		{
			// The collider is disabled first so repeated taps cannot queue a second 0.8 downward
			// move on the panel.
			SocialBtn.GetComponent<BoxCollider>().enabled = false;
			socialBtnAction(true);
			isSharePanelShown = true;
		}
	}
	public void AddFreeCoins()
	{
		GetComponent<ButtonExample>().ShowAd();
	}
		
	// show shop menu
	public void ShowShopMenu()
	{
		// send event to GA                                
		GAManager.Instance.LogDesignEvent("MainMenu:Shop");
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
	}
	
	
	
	public void MoreGames()
	{
		GAManager.Instance.LogDesignEvent("MainMenu:MoreGames");
		// Amazon builds open the Amazon app store; all other builds open the Play store search.
		if (UserPrefs.isAmazonBuild) {
			Application.OpenURL ("amzn://apps/android?s=com.brilaro");
		} else {
			Application.OpenURL ("market://search?q=brilaro");
		}
	}
	public void Fb()
	{
		GAManager.Instance.LogDesignEvent("MainMenu:Facebook");
		Application.OpenURL("http://www.facebook.com/100000000000000");
	}
	
	public void Tweet()
	{
		GAManager.Instance.LogDesignEvent("MainMenu:Twitter");
		Application.OpenURL("http://www.twitter.com/Brilaro");
	}
	
	
	/// <summary>
	/// Opening moves the panel 0.8 units below where it started and closing moves it back there,
	/// so a close during the opening move does not leave it displaced.
	/// </summary>
	void socialBtnAction(bool isPressed)
	{
		if(isPressed == true)
		{
			SocialBtn.GetComponentInChildren<UISprite>().spriteName = "share-p";
			iTween.MoveTo(socialPanel, iTween.Hash("y",sharePanelY - 0.8f,"time",0.4,"easetype",iTween.EaseType.easeInOutCubic) );
		}
		else
		{
			SocialBtn.GetComponentInChildren<UISprite>().spriteName = "share-up";
			iTween.MoveTo(socialPanel, iTween.Hash("y",sharePanelY,"time",0.4,"easetype",iTween.EaseType.easeInOutCubic) );
		}
	}
		
}
