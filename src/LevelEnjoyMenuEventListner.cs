using UnityEngine;

/// <summary>
/// Rate-us prompt shown over gameplay; hides the map while open.
/// </summary>
public class LevelEnjoyMenuEventListner : MonoBehaviour {
	
	private UIPanel	hudPanel;
	GameObject map;
	// Use this for initialization
	void Start () 
	{
		map = FindObjectOfType<MapHandler>().transform.root.gameObject;
		map.SetActive(false);
		SingeltonBase<SubMenusManager>.Instance.DisableHud();
	}
	
	void OnDestroy()
	{
		// Depends on Start having found a map; without one this throws.
		map.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public	void	onClickYes()
	{
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.RATEUS);
	}
	
	public	void	onClickNo()
	{
		// Choosing no records RateUsNeverClicked, then returns to the previous state.
		UserPrefs.RateUsNeverClicked = true;
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,SingeltonBase<GameManager>.Instance.GetPreviousGameState());
	}
}
