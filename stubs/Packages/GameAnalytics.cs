// Stand-in for the GameAnalytics SDK: there is no analytics server here, so each event is printed.
using System;

namespace GameAnalyticsSDK
{
	/// <summary>
	/// Each event is printed to the console as one line, and nothing is sent anywhere.
	/// </summary>
	public enum GAProgressionStatus
	{
		Undefined,
		Start,
		Complete,
		Fail
	}

	public enum GAResourceFlowType
	{
		Undefined,
		Source,
		Sink
	}

	public static class GameAnalytics
	{
		public static void NewDesignEvent (string eventName)
		{
			Console.WriteLine ("Analytics design: " + eventName);
		}

		public static void NewProgressionEvent (GAProgressionStatus status, string progression01, string progression02, string progression03, int score)
		{
			Console.WriteLine ("Analytics progression: " + status + " " + progression01 + ":" + progression02 + ":" + progression03 + " " + score);
		}

		public static void NewResourceEvent (GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId)
		{
			Console.WriteLine ("Analytics resource: " + flowType + " " + amount + " " + currency + " " + itemType + " " + itemId);
		}
	}
}
