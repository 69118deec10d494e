/*
 * Rate-us popup that hides the map root while open. Each star button fills that many star sprites
 * and, half a second later, calls RateUs through Invoke. RateUs opens the store page for the
 * build, marks the game as rated and goes to LEVELCOMPLETE. Never also marks it rated, while skip
 * and later only go to LEVELCOMPLETE.
 */
using UnityEngine;

public class RateUsLocalize : MonoBehaviour {


	public UIButton[] stars;
	private GameObject map;
	
	// Use this for initialization
	void Start () {
		MapHandler mapHandler = FindObjectOfType<MapHandler>();
		if (mapHandler != null) {
			// Hides the map root only when a MapHandler exists in the scene; OnDestroy shows it
			// again.
			this.map = mapHandler.transform.root.gameObject;
			this.map.SetActive(false);
		}
		SubMenusManager.Instance.EnableBackground();
	}
	
	private void OnDestroy() {
		
		// Unity's bool conversion is false for a null or destroyed object, so a map never found is
		// left alone.
		if (this.map) {
			this.map.SetActive (true);
		}
	}
	
	public void NeverClicked() {
		UserPrefs.isRatesUS = true;
		GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.LEVELCOMPLETE);
	}
	
	public void SkipClicked() {
		
		GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.LEVELCOMPLETE);
	}
	
	public void ReviewClicked() {
		UserPrefs.isRatesUS = true;
		RateUs ();
	}
	
	public void LaterClicked() {
		GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.LEVELCOMPLETE);
	}

	
	#region AndroidNative_menu_methods
	// Update is called once per frame
	void Update () {
		
	}
	
	private void emptyStars(){
		for(int i=0;i<this.stars.Length;i++){
			this.stars[i].GetComponentInChildren<UISprite>().spriteName = "star-empty";
		}
	}
	
	/// <summary>
	/// num must not exceed stars.Length. For num 3, stars 0 to 2 get the filled sprite and the rest
	/// keep theirs.
	/// </summary>
	private void fillStars(int num){
		for(int i=0;i<num;i++){
			this.stars[i].GetComponentInChildren<UISprite>().spriteName = "star-filled";
		}

		// Invoke finds RateUs by name, so renaming that method would break the star buttons
		// without a compile error.
		this.Invoke ("RateUs", 0.5f);
	}
	
	public void onClickStar1(){
		this.fillStars (1);
	}
	
	public void onClickStar2(){
		this.fillStars (2);
	}
	
	public void onClickStar3(){
		this.fillStars (3);
	}
	
	public void onClickStar4(){
		this.fillStars (4);
	}
	
	public void onClickStar5(){
		this.fillStars (5);
	}
	
	private void RateUs() {

		Debug.Log ("makert called.2 ");
		// The build flag chooses which store link scheme is opened.
		if (UserPrefs.isAmazonBuild) {
			Application.OpenURL ("amzn://apps/android?p=com.brilaro.police.chase.adventure.sim3d");
		} else {

			Application.OpenURL ("market://details?id=com.brilaro.police.chase.adventure.sim3d");
		}
		UserPrefs.isRatesUS = true;
		Resources.UnloadUnusedAssets ();
		GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.LEVELCOMPLETE);
	}
	#endregion
}
