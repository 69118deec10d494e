/*
 * Fail screen: Start hides the map root and the HUD and logs a failed progression event, and
 * OnDestroy restores both. Continue exits gameplay to vehicle selection and Retry reloads the
 * level, each after entering the ad state.
 */
using UnityEngine;

public class LevelCrashMenuLocalize : MonoBehaviour {

	private UIPanel		hudPanel;
	GameObject map;
	void OnDestroy()
	{
		map.SetActive(true);
		
		SubMenusManager.Instance.EnableHud();
	}
	
	// Use this for initialization
	void Start () 
	{
		map = FindObjectOfType<MapHandler>().transform.root.gameObject;
		map.SetActive(false);
		
		SubMenusManager.Instance.DisableHud();
		GAManager.Instance.LogProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Fail, "outdoor", "LevelFail", "Level" + UserPrefs.currentLevel, 0);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void bttnContinue()
	{
		GameManager.Instance.ChangeState(GameManager.GameState.SHOWAD);
		Debug.Log("btnContinue Pressed");
		SoundManager.Instance.vehicleEngineSoundSource.volume = 0;
		Resources.UnloadUnusedAssets();
		GameManager.Instance.ChangeState(GameManager.GameState.GAMEPLAYEXIT);
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.VEHICLESELECTIONMENU);
	}
	
	public void bttnRetry()
	{
		GameManager.Instance.ChangeState(GameManager.GameState.SHOWAD);
		UserPrefs.Save();
		// Time scale is global and persists across loads, so it is restored here to keep the
		// reloaded level from starting paused or slowed.
		Time.timeScale = 1;
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.LOADING);
		StartCoroutine(MenuManager.Instance.LoadScene(1.0f));
	}
}
