/*
 * Rate-us prompt that hides the map root and the HUD on start and shows the map again on destroy.
 * Yes opens the rate screen; No sets RateUsNeverClicked and returns to the previous game state.
 */
using UnityEngine;

public class LevelEnjoyMenuEventListner : MonoBehaviour {
	
	private UIPanel	hudPanel;
	GameObject map;
	// Use this for initialization
	void Start () 
	{
		map = FindObjectOfType<MapHandler>().transform.root.gameObject;
		map.SetActive(false);
		SubMenusManager.Instance.DisableHud();
	}
	
	void OnDestroy()
	{
		map.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public	void	onClickYes()
	{
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.RATEUS);
	}
	
	public	void	onClickNo()
	{
		UserPrefs.RateUsNeverClicked = true;
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.Instance.GetPreviousGameState());
	}
}
