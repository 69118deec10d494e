// Stand-in for the NGUI widgets the game's screens use: plain holders of what they show.
using UnityEngine;

public class UILabel : Behaviour
{
	public string text;
}

public class UISprite : Behaviour
{
	public string spriteName;
	public float fillAmount = 1;
}

public class UIPanel : Behaviour
{
}

public class UIButton : Behaviour
{
}

public class UISlider : Behaviour
{
	public float value;
}

public class UIInput : Behaviour
{
	public string text;
}

public class UIScrollView : Behaviour
{
	public void MoveRelative (Vector3 relative)
	{
		transform.localPosition = transform.localPosition + relative;
	}
}

public class UIPlaySound : Behaviour
{
}

public class TweenScale : Behaviour
{
}

public static class NGUITools
{
	public static void SetActive (GameObject go, bool state)
	{
		go.SetActive (state);
	}
}
