// Stand-in for iTween: a move lands at once (there are no frames to animate over here).
using System.Collections;
using UnityEngine;

public class iTween
{
	public enum EaseType
	{
		easeOutCubic,
		easeInOutCubic
	}

	public static Hashtable Hash (params object[] args)
	{
		Hashtable hash = new Hashtable ();
		for (int i = 0; i < args.Length; i += 2)
			hash [args [i]] = args [i + 1];
		return hash;
	}

	// Puts the object at the x and y given, in local space when "isLocal" is set.
	public static void MoveTo (GameObject target, Hashtable args)
	{
		bool isLocal = args.ContainsKey ("isLocal") && (bool)args ["isLocal"];
		Vector3 at = isLocal ? target.transform.localPosition : target.transform.position;
		if (args.ContainsKey ("x"))
			at.x = System.Convert.ToSingle (args ["x"]);
		if (args.ContainsKey ("y"))
			at.y = System.Convert.ToSingle (args ["y"]);
		if (isLocal)
			target.transform.localPosition = at;
		else
			target.transform.position = at;
	}

	// The tween ends where the object is, so at once it stays there.
	public static void MoveFrom (GameObject target, Hashtable args)
	{
	}
}
