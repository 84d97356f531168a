using UnityEngine;

/// <summary>
/// A manager that the game holds once: I() finds it in the scene or makes it (from its prefab, Resources/Managers/<class>,
/// where it has one), and it lives across scene loads.
/// </summary>
public class ManagerSingleton<T> : MonoBehaviour where T : ManagerSingleton<T>
{
	public static T instance;

	public static bool HasInstance { get { return instance != null; } }

	public static T I()
	{
		if (instance == null)
		{
			T found = FindObjectOfType<T>();
			if (found == null)
			{
				GameObject prefab = Resources.Load<GameObject>("Managers/" + typeof(T).Name);
				found = prefab != null ? Instantiate(prefab).GetComponent<T>() : new GameObject(typeof(T).Name).AddComponent<T>();
			}
			found.SingletonBehaviour();
		}
		return instance;
	}

	/// <summary>
	/// Makes this the one instance, kept across scene loads; a second one is destroyed.
	/// </summary>
	protected void SingletonBehaviour()
	{
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		if (instance == this) return;
		instance = (T)this;
		DontDestroyOnLoad(gameObject);
		Init();
	}

	/// <summary>
	/// Runs once, when this becomes the instance.
	/// </summary>
	protected virtual void Init() { }
}
