using UnityEngine;

/// <summary>
/// A game service held once (GameManager, AudioManager, DataManager): I() finds it in the scene or makes it (from
/// its prefab, Resources/Managers/<class>, where it has one), and it lives across scene loads.
/// </summary>
public class ServiceSingleton<T> : MonoBehaviour where T : ServiceSingleton<T>
{
	public static T instance;

	public static T I()
	{
		if (instance == null)
		{
			instance = FindObjectOfType<T>();
			if (instance == null)
			{
				GameObject prefab = Resources.Load<GameObject>("Managers/" + typeof(T).Name);
				instance = prefab != null ? Instantiate(prefab).GetComponent<T>() : new GameObject(typeof(T).Name).AddComponent<T>();
			}
			DontDestroyOnLoad(instance.gameObject);
		}
		return instance;
	}
}
