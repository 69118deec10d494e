// Stand-in for the vehicle physics package: the car's readouts and settings, the follow camera
// (each view or reset asked for is recorded), the on-screen wheel and the blur effect.
using UnityEngine;

public class VehicleControl : Behaviour
{
	[System.Serializable]
	public class CarSetting
	{
		public float carPower = 120;
	}

	public float speed;
	public float motorRPM;
	public int currentGear;
	public bool brake;
	public CarSetting carSetting = new CarSetting ();
}

public class VehicleCamera : Behaviour
{
	public Transform target;
	public int toggles;
	public int resets;
	public int switchedTo;

	public void ToggleCamerView ()
	{
		toggles++;
	}

	public void RestCar (int point)
	{
		resets++;
	}

	public void CameraSwitch (int view)
	{
		switchedTo = view;
	}
}

// The host sets the wheel's input.
public class SteeringWheel : Behaviour
{
	public float input;

	public float GetInput ()
	{
		return input;
	}
}

public class MotionBlur : Behaviour
{
}
