// Stand-in for the ad services: no ad is shown here and no reward is given.
using System;
using UnityEngine;

public class ButtonExample : Behaviour
{
	// A rewarded video.
	public void ShowAd ()
	{
		Console.WriteLine ("Ad: no rewarded video here");
	}
}

public static class Interstitial
{
	public static void Show ()
	{
		Console.WriteLine ("Ad: no interstitial here");
	}
}
