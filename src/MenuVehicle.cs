using UnityEngine;

/// <summary>
/// One car shown on the vehicle selection stand.
/// </summary>
[System.Serializable]
public class MenuVehicle
{
	public GameObject vehicle;
}
