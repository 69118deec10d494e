using UnityEngine;

/// <summary>
/// Only logs connect results.
/// </summary>
public class TapjoyEventHandler : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		// Register for the Connect Call Backs. These will tell you if the connection was successful or not.
		TapjoyUnity.Tapjoy.OnConnectSuccess += HandleConnectSuccess;
		TapjoyUnity.Tapjoy.OnConnectFailure += HandleConnectFailure;
	}

	// The events are static, so the handlers go with this object.
	void OnDestroy ()
	{
		TapjoyUnity.Tapjoy.OnConnectSuccess -= HandleConnectSuccess;
		TapjoyUnity.Tapjoy.OnConnectFailure -= HandleConnectFailure;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	// Callback for successfull connection to Tapjoy Servers.
	public void HandleConnectSuccess()
	{
		Debug.Log ("Tapjoy Connect Success");
	}
	
	// Callback for failed connection to Tapjoy Servers.
	public void HandleConnectFailure()
	{
		Debug.Log ("Tapjoy Connect Failure");
	}
}
