// Stand-in for the app store's billing: every purchase answers unpaid and a restore restores
// nothing. Only a test's own call to AnswerPaid makes a purchase answer paid.
using System;

public static class Billing
{
	static bool paid;

	public static void AnswerPaid (bool value)
	{
		paid = value;
	}

	public static bool Purchase (string productId)
	{
		Console.WriteLine ("Billing: " + productId + (paid ? " paid" : " not paid"));
		return paid;
	}

	public static string[] Restore ()
	{
		Console.WriteLine ("Billing: nothing to restore");
		return new string[0];
	}
}
