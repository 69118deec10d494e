// Stand-in for the Tapjoy SDK: there is no server here, so a connect reports failure at once.
using System;

namespace TapjoyUnity
{
	public static class Tapjoy
	{
		public static event Action OnConnectSuccess;
		public static event Action OnConnectFailure;

		// The host calls it at start, as the SDK would.
		public static void Connect ()
		{
			if (OnConnectFailure != null)
				OnConnectFailure ();
		}
	}
}
