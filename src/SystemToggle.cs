using UnityEngine;

/// <summary>
/// Which of the game's systems are switched on (Resources "SystemToggle"), and the checks that also need the
/// game to have got far enough for them.
/// </summary>
public class SystemToggle : ScriptableObject
{
	public bool grumboire = true;
	public bool energyDeplete = true;
	public bool energyHUD = true;
	public bool pickupStuff = true;
	public bool removeWeeds = true;
	public bool weedsRocksAndJunk = true;
	public bool deleteItems = true;
	public bool tinstleTasks = true;
	public bool decorating = true;
	public bool friendship = true;
	public bool hankerbot = true;
	public bool plennys = true;

	static SystemToggle instance;

	public static SystemToggle Get()
	{
		if (instance == null)
		{
			instance = Resources.Load<SystemToggle>("SystemToggle");
			if (instance == null)
				instance = CreateInstance<SystemToggle>();
		}
		return instance;
	}

	/// <summary>
	/// Tinstle's town tasks open once the player's house is fixed up.
	/// </summary>
	public bool TinstleTasks()
	{
		return tinstleTasks && EventChain_TownProjects.GetES() >= EventChain_TownProjects.EventState.houseFixedUp;
	}

	/// <summary>
	/// Decorating is possible once the player's house is repaired.
	/// </summary>
	public static bool CanDecorate()
	{
		return Get().decorating && ManagerSingleton<WorldItemManager>.I().playerHouse.repaired;
	}

	public static bool Friendship()
	{
		return Get().friendship;
	}

	public static bool HankerbotIsRunning()
	{
		return Get().hankerbot;
	}

	/// <summary>
	/// Plennys (the order board) runs once the Oobnet is on.
	/// </summary>
	public static bool PlennysIsActive()
	{
		return Get().plennys && EventChain_Oobnet.GetES() >= EventChain_Oobnet.EventState.oobnetEvents;
	}

	/// <summary>
	/// A clubhouse opens to the player once they have chosen theirs.
	/// </summary>
	public static int HowManyClubhousesAreOpen()
	{
		return ManagerSingleton<WorldManager>.I().playerClubhouse != Clubhouse.none ? 1 : 0;
	}
}
