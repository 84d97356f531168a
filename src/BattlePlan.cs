using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Who the player is about to battle and how: the opposing ooblets, the kind of battle, and their bodies
/// shown in the preview scene before it starts.
/// </summary>
[Serializable]
public class BattlePlan
{
	public enum BattleType
	{
		normal,
		ochServer
	}

	public BattleType battleType;
	public bool shouldBeChallengingBattle;
	public List<OobletStats> opponents = new List<OobletStats>();

	[NonSerialized] public List<GameObject> previewBodies = new List<GameObject>();

	public static TextObject vsHeader;

	public static void LocalizeStrings()
	{
		vsHeader = TextObject.Create("UI_Battle/vsHeader", "{0} vs {1}");
	}

	/// <summary>
	/// A set battle (an event's): the first count ooblets given, as copies; a challenging battle raises
	/// their level by one.
	/// </summary>
	public void CreateBattlePlan_ForceEvent(int count, OobletStats[] ooblets, BattleType type)
	{
		battleType = type;
		opponents.Clear();
		for (int i = 0; i < count && i < ooblets.Length; i++)
		{
			if (ooblets[i] == null) continue;
			OobletStats o = ooblets[i].Clone();
			if (shouldBeChallengingBattle)
				o.level++;
			opponents.Add(o);
		}
	}

	/// <summary>
	/// The opponents stand in a row at the spawn point for the planner to show.
	/// </summary>
	public void CreatePreviewScene(Transform spawn)
	{
		EndPreview();
		for (int i = 0; i < opponents.Count; i++)
		{
			Vector3 pos = spawn.position + spawn.right * (i - (opponents.Count - 1) * 0.5f) * 1.5f;
			previewBodies.Add(opponents[i].oobletType.SpawnOoblet(opponents[i], pos, spawn.rotation));
		}
	}

	/// <summary>
	/// Ends the spawning for the show: the preview bodies stop walking and stay where they were put.
	/// </summary>
	public void EndSFS()
	{
		for (int i = 0; i < previewBodies.Count; i++)
		{
			if (previewBodies[i] == null) continue;
			OobletController oc = previewBodies[i].GetComponent<OobletController>();
			if (oc != null)
				oc.DisableForBeingMovedInCode();
		}
	}

	public void EndPreview()
	{
		for (int i = 0; i < previewBodies.Count; i++)
		{
			if (previewBodies[i] != null)
				UnityEngine.Object.Destroy(previewBodies[i]);
		}
		previewBodies.Clear();
	}
}
