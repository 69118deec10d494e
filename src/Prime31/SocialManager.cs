/*
 * Twitter helper that lives across scene loads: Start keeps it alive, registers it with
 * SubMenusManager and initialises the plugin. OnEnable and OnDisable add and remove the same six
 * event handlers, so a disabled object gets no callbacks. A login begun by TwitterLogin is
 * finished either by loginSucceeded or by Update polling the login state, and both open the tweet
 * dialog. A failed login goes back to level complete only when that screen came before it.
 */
using UnityEngine;
using Prime31;
namespace Prime31
{
	public class SocialManager : MonoBehaviour
	{

		private bool isLoginRequestSent = false;

		private bool isTwitterLogInRequestSent;
		private bool isTweetPopUpShown   = false;


		void Start()
		{
			DontDestroyOnLoad(gameObject);
			SubMenusManager.Instance.SetSocialManager(this);
			TwitterInit();
		}

		void Update()
		{
			// The tweet dialog opens once per login request; isTweetPopUpShown stops it reopening
			// every frame.
			if(isTwitterLogInRequestSent && TwitterIsLogedIn() && !isTweetPopUpShown)
			{
				isTweetPopUpShown = true;
				GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.TWEETDAILOG);
			}
		}

		#region Event Listeners
		void OnEnable()
		{
			TwitterCombo.twitterInitializedEvent += twitterInitializedEvent;
			TwitterCombo.loginSucceededEvent += loginSucceeded;
			TwitterCombo.loginFailedEvent += loginFailed;
			TwitterCombo.requestDidFinishEvent += requestDidFinishEvent;
			TwitterCombo.requestDidFailEvent += requestDidFailEvent;
			TwitterCombo.tweetSheetCompletedEvent += tweetSheetCompletedEvent;
		}
		void OnDisable()
		{
			TwitterCombo.twitterInitializedEvent -= twitterInitializedEvent;
			TwitterCombo.loginSucceededEvent -= loginSucceeded;
			TwitterCombo.loginFailedEvent -= loginFailed;
			TwitterCombo.requestDidFinishEvent -= requestDidFinishEvent;
			TwitterCombo.requestDidFailEvent -= requestDidFailEvent;
			TwitterCombo.tweetSheetCompletedEvent -= tweetSheetCompletedEvent;
		}
		void loginSucceeded(string username)
		{
			Debug.Log("Successfully logged in to Twitter - SocialManager: " + username);

			GameManager.Instance.ChangeState(GameManager.GameState.TWEETDAILOG);
		}

		void twitterInitializedEvent()
		{
			Debug.Log("twitterInitializedEvent");
		}

		void loginFailed(string error)
		{
			Debug.Log("Twitter login failed: " + error);
			// When login fails on any other screen, the game state is left as it is.
			if(GameManager.Instance.GetPreviousGameState() == GameManager.GameState.LEVELCOMPLETE)
			{
				GameManager.Instance.ChangeState(GameManager.SoundState.LEVELSUCCESSSOUND, GameManager.GameState.LEVELCOMPLETE);
			}
				
		}


		void requestDidFailEvent(string error)
		{
			Debug.Log("requestDidFailEvent: " + error);
		}


		void requestDidFinishEvent(object result)
		{
			// A null result is skipped, so only real responses are dumped through Utils.logObject.
			if(result == null)
				return;

			Debug.Log("requestDidFinishEvent");
			Utils.logObject(result);
		}


		void tweetSheetCompletedEvent(bool didSucceed)
		{
			Debug.Log("tweetSheetCompletedEvent didSucceed: " + didSucceed);
		}
		#endregion


		/// <summary>
		/// Called from Start, ahead of any login or post call.
		/// </summary>
		public void TwitterInit(){
			TwitterCombo.init();
		}


		public void TwitterLogin()
		{

			// Set before the dialog opens so that Update starts watching for the login to finish.
			isTwitterLogInRequestSent = true;
			TwitterCombo.showLoginDialog();

		}

		public bool TwitterIsLogedIn()
		{

			return TwitterCombo.isLoggedIn();

		}
		public void TwitterPostStatus(string status)
		{
			TwitterCombo.postStatusUpdate(status);
		}



	}
}
