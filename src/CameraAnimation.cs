using UnityEngine;

/// <summary>
/// The thief camera's shot; it is only switched on.
/// </summary>
public class CameraAnimation : MonoBehaviour
{
}
