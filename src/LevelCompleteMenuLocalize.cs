/*
 * Builds the level-complete screen. On first showing it scores the run from the health and time
 * percentages, pays coins, records stars, advances the current level and saves. When it is
 * reopened after the tweet dialog it only redraws from the percentages kept in Constants, so
 * nothing is paid or advanced twice. Start hides the map's root object and the HUD, and OnDestroy
 * shows both again.
 */
using UnityEngine;

public class LevelCompleteMenuLocalize : MonoBehaviour {

	public	UILabel	levelCompleteCash;
	public	UILabel	timeBonusCash;
	public	UILabel	totalCash;
	public	UILabel	airTime;


	int	timeBonus;
	public	GameObject[] stars;
	GameObject map;
	
	void OnDestroy()
	{
		// map stays null when Start found no MapHandler, hence the check.
		if(map != null) map.SetActive(true);
		
		SubMenusManager.Instance.EnableHud(); // enable again when needed
	}
	
	// Use this for initialization
	void Start () 
	{
		MapHandler mapHandler = FindObjectOfType<MapHandler>();
		if(mapHandler != null)
		{
			map = mapHandler.transform.root.gameObject;
			map.SetActive(false);
		}
		
		// Returning from the tweet dialog means the rewards were already given, so only the else
		// branch runs then.
		if(GameManager.Instance.GetPreviousGameState() != GameManager.GameState.TWEETDAILOG )
		{
			timeBonus = (int)FindObjectOfType<HUDMenuEventListner>().time; 
			SubMenusManager.Instance.DisableHud(); // disable again after level is loaded
			
			float	healthPercent = (int)((UserPrefs.health/UserPrefs.PoliceCarHealth)*100f);
				float	fuelPercent = (int)((timeBonus/Constants.timePerLevel[UserPrefs.currentEpisode - 1,UserPrefs.currentLevel - 1])*100f);
			airTime.text =healthPercent.ToString() + " % " ;
			timeBonusCash.text = fuelPercent.ToString() + " % " ;
			// Each percent counts as one coin on top of a fixed 350; for example 60 % health and
			// 40 % time give 60 + 40 + 350 = 450 coins.
			int coins = (int)(healthPercent) + (int) fuelPercent + 350 ;
			levelCompleteCash.text = coins.ToString();
			GameManager.Instance.AddCoins(coins);
			// Kept in Constants so the tweet-return path can redraw the same numbers.
			Constants.totalCoinsEarned = coins;
			Constants.fuelPercent = (int) fuelPercent;
			Constants.healthPercent = (int) healthPercent;
			GAManager.Instance.LogProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Complete, "outdoor", "LevelComplete", "Level" + UserPrefs.currentLevel, coins);
			
			// logic to get stars
			if( (int)healthPercent + (int)fuelPercent <= 50 ){
				// Stars come from the sum of both percents: up to 50 gives one (this branch), 51
				// to 100 gives two, and above 100 gives three, so a sum of 70 earns two.
				stars[0].SetActive(true);
				// The saved star count is only ever raised, so a weaker replay never lowers a
				// level's best.
				if(UserPrefs.starsAgainstLevel[UserPrefs.currentLevel-1] < 1)
				{
					UserPrefs.starsAgainstLevel[UserPrefs.currentLevel-1] = 1;
				}
			}
			else if( (int)healthPercent + (int)fuelPercent <= 100 && (int)healthPercent + (int)fuelPercent >= 51 ){
				stars[0].SetActive(true);
				stars[1].SetActive(true);
				if(UserPrefs.starsAgainstLevel[UserPrefs.currentLevel-1] < 2)
				{
					UserPrefs.starsAgainstLevel[UserPrefs.currentLevel-1] = 2;
				}
			}
			else {
				stars[0].SetActive(true);
				stars[1].SetActive(true);
				stars[2].SetActive(true);
				if(UserPrefs.starsAgainstLevel[UserPrefs.currentLevel-1] < 3)
				{
					UserPrefs.starsAgainstLevel[UserPrefs.currentLevel-1] = 3;
				}
			}
			
			UserPrefs.Save();
			
			// Level 24 stays current after it is completed; every other level moves on by one.
			if(UserPrefs.currentLevel == 24)
			{
				// if last level not do it
				UserPrefs.currentLevel = 24;
			}
			else
			{	// next level
				UserPrefs.currentLevel = UserPrefs.currentLevel+1;
			}
			UserPrefs.Save();  // save current level
		}
		else
		{
			// just show the written text as this code is exceuted when back from tweet dialog
			
			airTime.text = Constants.healthPercent.ToString() +  " % " ;
			timeBonusCash.text = Constants.fuelPercent.ToString() +  " % " ;
			int coins = Constants.healthPercent + Constants.fuelPercent + 350;
			levelCompleteCash.text = coins.ToString();
			
			// These are the same bands as the first path, with a sum of exactly 50 landing in this
			// one-star branch.
			if( Constants.healthPercent + Constants.fuelPercent <= 50 )
			{
				stars[0].SetActive(true);
			}
			else if(Constants.healthPercent + Constants.fuelPercent >= 50 && Constants.healthPercent + Constants.fuelPercent <= 100 )
			{
				stars[0].SetActive(true);
				stars[1].SetActive(true);
			}
			else
			{
				stars[0].SetActive(true);
				stars[1].SetActive(true);
				stars[2].SetActive(true);
			}
			
		}
	}
	
	// bttn continue has been pressed
	public void bttnContinueClicked()
	{
		SoundManager.Instance.vehicleEngineSoundSource.volume = 0;
		
		GameManager.Instance.ChangeState(GameManager.GameState.SHOWAD);

		SoundManager.Instance.StopLevelCompleteSound();
		WheelControllerGenericNew.isToEpisode = true;
		NextLevel();
	}
	
	// bttn tweet has been pressed
	public void bttnTweetPressed()
	{
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.TWEETDAILOG);
		
	}

	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void NextLevel()
	{
		// The HUD is destroyed and unused assets are freed before gameplay exits and vehicle
		// selection is entered.
		SubMenusManager.Instance.DestroyHud();
		Resources.UnloadUnusedAssets();
		GameManager.Instance.ChangeState(GameManager.GameState.GAMEPLAYEXIT);
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.VEHICLESELECTIONMENU);
	}
	
	/*****************************************    HELPER_METHODS      *******************************/
	
	void playAnimationOnLabels()
	{
		// MoveFrom starts each label 10 units right of its place and slides it back over 0.5 and
		// 0.7 seconds, and it still runs while the time scale is zero.
		iTween.MoveFrom(levelCompleteCash.gameObject,iTween.Hash("x", levelCompleteCash.gameObject.transform.position.x + 10,"time",0.5f,"ignoretimescale", true,"easetype",iTween.EaseType.easeInOutCubic));
		iTween.MoveFrom(timeBonusCash.gameObject,iTween.Hash("x", timeBonusCash.gameObject.transform.position.x + 10,"time",0.7f,"ignoretimescale", true, "easetype",iTween.EaseType.easeInOutCubic));
	}
	
	void	setEpisodeMessage()
	{
		string		message = string.Empty;
	}
}
