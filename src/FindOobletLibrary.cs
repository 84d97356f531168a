using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The spots where a lost ooblet can hide for a find-the-ooblet quest. A spot in use is listed in
/// QuestManager.usedFindSpots (and freed there when its ooblet is found); this library remembers who marked it.
/// </summary>
[CreateAssetMenu(fileName = "FindOobletLibrary", menuName = "Scriptable/New Find Ooblet Library")]
public class FindOobletLibrary : ScriptableObject
{
	public string[] spots = new string[0];

	[NonSerialized]
	Dictionary<string, string> ownerOfSpot = new Dictionary<string, string>();

	public static FindOobletLibrary Get()
	{
		return DataLibrary.Get().findOobletLibrary;
	}

	public void RemoveAllOwnerMarkedSpots(string owner)
	{
		if (ownerOfSpot == null)
			return;
		List<string> used = ManagerSingleton<QuestManager>.I().usedFindSpots;
		List<string> mine = new List<string>();
		foreach (KeyValuePair<string, string> kv in ownerOfSpot)
		{
			if (kv.Value == owner)
				mine.Add(kv.Key);
		}
		for (int i = 0; i < mine.Count; i++)
		{
			used.Remove(mine[i]);
			ownerOfSpot.Remove(mine[i]);
		}
	}

	/// <summary>
	/// A random free spot, marked for the owner; "" when every spot is taken.
	/// </summary>
	public string GetAvailableSpotAndMarkIt(string owner)
	{
		List<string> used = ManagerSingleton<QuestManager>.I().usedFindSpots;
		List<string> free = new List<string>();
		for (int i = 0; i < spots.Length; i++)
		{
			if (!used.Contains(spots[i]))
				free.Add(spots[i]);
		}
		if (free.Count == 0)
			return "";
		string spot = free[UnityEngine.Random.Range(0, free.Count)];
		used.Add(spot);
		if (ownerOfSpot == null)
			ownerOfSpot = new Dictionary<string, string>();
		ownerOfSpot[spot] = owner;
		return spot;
	}
}
