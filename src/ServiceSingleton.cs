using UnityEngine;

/// <summary>
/// A game service held once (GameManager, AudioManager, DataManager): I() finds it in the scene or makes it, and
/// it lives across scene loads.
/// </summary>
public class ServiceSingleton<T> : MonoBehaviour where T : ServiceSingleton<T>
{
	public static T instance;

	public static T I()
	{
		if (instance == null)
		{
			instance = FindObjectOfType<T>();
			if (instance == null) instance = new GameObject(typeof(T).Name).AddComponent<T>();
			DontDestroyOnLoad(instance.gameObject);
		}
		return instance;
	}
}
