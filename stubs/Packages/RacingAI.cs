// Stand-in for the racing AI package (IRDS): it keeps what the game asks of it; there is no
// driving AI here.
using System.Collections.Generic;
using UnityEngine;

public class IRDSCarControllerAI : Behaviour
{
	public List<(float start, float end, bool enabled, float speed)> speedRestrictions = new List<(float, float, bool, float)> ();

	public void EnableSpeedRestriction (float start, float end, bool enabled, float speed)
	{
		speedRestrictions.Add ((start, end, enabled, speed));
	}
}

public static class IRDSStatistics
{
	public static bool canRace { get; private set; }

	public static void SetCanRace (bool value)
	{
		canRace = value;
	}
}
