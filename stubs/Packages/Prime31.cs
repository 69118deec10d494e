// Stand-in for the Prime31 plugins: Utils.logObject, and a Twitter sign-in that is never signed in
// here, so a login fails and a post is refused.
using System;

namespace Prime31
{
	public static class Utils
	{
		public static void logObject (object obj)
		{
			Console.WriteLine (obj);
		}
	}

	public static class TwitterCombo
	{
		public static event Action twitterInitializedEvent;
		public static event Action<string> loginSucceededEvent;
		public static event Action<string> loginFailedEvent;
		public static event Action<object> requestDidFinishEvent;
		public static event Action<string> requestDidFailEvent;
		public static event Action<bool> tweetSheetCompletedEvent;

		public static void init ()
		{
			if (twitterInitializedEvent != null)
				twitterInitializedEvent ();
		}

		public static bool isLoggedIn ()
		{
			return false;
		}

		public static void showLoginDialog ()
		{
			if (loginFailedEvent != null)
				loginFailedEvent ("not signed in");
		}

		public static void postStatusUpdate (string status)
		{
			Console.WriteLine ("Twitter post refused, not signed in: " + status);
			if (requestDidFailEvent != null)
				requestDidFailEvent ("not signed in");
		}
	}
}
