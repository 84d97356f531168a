using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A story that runs through the world in steps (its EventState, kept in QuestManager so it is saved). While
/// its object lives it is in WorldManager.currentEventChains.
/// </summary>
public class WorldEventChain : MonoBehaviour
{
	protected virtual void Awake()
	{
		WorldManager wm = ManagerSingleton<WorldManager>.I();
		if (wm.currentEventChains == null)
			wm.currentEventChains = new List<WorldEventChain>();
		if (!wm.currentEventChains.Contains(this))
			wm.currentEventChains.Add(this);
	}

	protected virtual void OnDestroy()
	{
		if (ManagerSingleton<WorldManager>.HasInstance && ManagerSingleton<WorldManager>.instance.currentEventChains != null)
			ManagerSingleton<WorldManager>.instance.currentEventChains.Remove(this);
	}

	/// <summary>
	/// Only the last step is left: going back to Tinstle to tell of it.
	/// </summary>
	public virtual bool IsAlmostFinished()
	{
		return false;
	}

	protected virtual void OnItemPurchased(CollectableItem item)
	{
	}

	/// <summary>
	/// A flag the event chains share, false until set.
	/// </summary>
	public static bool GetBool(int index)
	{
		List<bool> bools = ManagerSingleton<QuestManager>.I().eventBools;
		return index >= 0 && index < bools.Count && bools[index];
	}

	public static void SetBool(int index, bool value)
	{
		List<bool> bools = ManagerSingleton<QuestManager>.I().eventBools;
		while (bools.Count <= index)
			bools.Add(false);
		bools[index] = value;
	}

	public static void ItemPurchased(CollectableItem item)
	{
		List<WorldEventChain> chains = ManagerSingleton<WorldManager>.I().currentEventChains;
		if (chains == null) return;
		for (int i = 0; i < chains.Count; i++)
		{
			if (chains[i] != null)
				chains[i].OnItemPurchased(item);
		}
	}

	/// <summary>
	/// "I'm stuck" may move the player only in normal play.
	/// </summary>
	public static bool ImStuckAllowed()
	{
		return ServiceSingleton<GameManager>.I().InNormalState();
	}
}
