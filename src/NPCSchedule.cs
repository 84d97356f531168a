using System;
using UnityEngine;

/// <summary>
/// Where an NPC is through the day: from each hour, a scene and a stand point there.
/// </summary>
public class NPCSchedule : ScriptableObject
{
	[Serializable]
	public class Entry
	{
		public int fromHour;
		public SceneTag scene;
		public string standPoint;
	}

	public Entry[] entries = new Entry[0];
}
