/*
 * Tweet dialog that fills the input with a preset message. It hides the map root if a MapHandler
 * is in the scene and shows it again on destroy. OK posts the input text through SubMenusManager's
 * social manager and then returns to the previous state, while close only returns.
 */
using UnityEngine;

namespace Prime31
{
	public class TweetDialogEventListner : MonoBehaviour
	{
		/// <summary>
		/// Stays null when no MapHandler was found, which OnDestroy checks.
		/// </summary>
		private GameObject map;
		public UIInput tweetTxt;
		
		// Use this for initialization
		void Start () {
			this.tweetTxt.text = string.Format ("Loving this #mobile #game from @brilaro {0} $renredor", "http://applink.example/game");
			MapHandler mapHandler = FindObjectOfType<MapHandler>();
			if (mapHandler != null) {
				this.map = mapHandler.transform.root.gameObject;
				this.map.SetActive(false);
			}
		}
		
		private void OnDestroy() {
			
			if (this.map != null) {
				this.map.SetActive (true);
			}
		}

		// Update is called once per frame
		void Update (){
		}


		private void loginFailed( string error )
		{
			Debug.LogError( "Twitter login failed: " + error );
		}
		
		
		public void postTweet()
		{
			Debug.Log( "Post tweet msg : "+tweetTxt.text);
			SocialManager manager = GameObject.FindGameObjectWithTag("SocialManager").GetComponent<SocialManager>();
			// Posts whatever the input holds at click time, so any edits the player made are sent.
			SubMenusManager.Instance.socialManager.TwitterPostStatus(tweetTxt.text);
		}

		public void OnClickOK()
		{
			this.postTweet ();
			// The post is requested before the state change closes the dialog.
			GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND,GameManager.Instance.GetPreviousGameState());
		}

		public void OnClickClose()
		{
			GameManager.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND,GameManager.Instance.GetPreviousGameState());
		}
	}
}
