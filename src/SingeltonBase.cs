using UnityEngine;

/// <summary>
/// One live instance of T: the one in the scene, else one made on a new GameObject named after T.
/// The first one lives across scene loads; a later copy from a reloaded scene removes itself at once,
/// before it hears of the load.
/// </summary>
public class SingeltonBase<T> : MonoBehaviour where T : MonoBehaviour
{
	static T instance;

	public static T Instance
	{
		get {
			if (instance == null) {
				instance = FindObjectOfType<T> ();
				if (instance == null) {
					instance = new GameObject (typeof(T).Name).AddComponent<T> ();
				}
			}
			return instance;
		}
	}

	void Awake ()
	{
		if (Instance != this) {
			DestroyImmediate (gameObject);
			return;
		}
		DontDestroyOnLoad (gameObject);
	}
}
