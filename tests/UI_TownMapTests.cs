/*
 * Checks the town map. NPCs, wild herds and task markers are placed by world position between the
 * two corner objects, and NPC moves are tracked. Projects are offered by status, and Cancel closes
 * the map.
 */
using System.Linq;
using TownProjects;
using UnityEngine;
using Xunit;
using static Xunit.Assert;

public class UI_TownMapTests : SceneObjectTest
{
	/// <summary>
	/// Each row's label followed by its anchored position, joined with commas.
	/// </summary>
	static string Marks(ListBehaviourHandler list) => string.Join(",", list.uiList.items.Select(r => Str(r.transform, "label") + ((RectTransform)r.transform).anchoredPosition));

	[Fact]
	public void MarksFriendsHerdsAndTasks_WhereTheyAre()
	{
		// Corners at (0, 0, 0) and (100, 0, 100) map x by ×5 and z by ×-4, so (50, 0, 25) becomes
		// (250, -100) and (20, 0, 50) becomes (100, -200).
		new GameObject("badgetown_topLeft");
		new GameObject("badgetown_bottomRight").transform.position = new Vector3(100, 0, 100);
		NPCStatus.Get(NPCName.melda).met = true;
		var melda = NPCStatus.Get(NPCName.melda).npcInScene = new GameObject("melda").AddComponent<NPCController>();
		melda.transform.position = new Vector3(50, 0, 25);
		var wild = new OobletStats { species = OobletSpecies.bee, oobletInWorld = new GameObject("wild") };
		wild.oobletInWorld.transform.position = new Vector3(20, 0, 50);
		RegionLog.Get(SceneTag.newBadgetown_whitebox).herdLogs = new[] { new HerdLog { ooblets = new[] { wild } } };
		TownProjectState.Get(TownProjectTag.houseFixUp0).Status = TownProjectStatus.available;
		TownProjectState.Get(TownProjectTag.scanner).Status = TownProjectStatus.done;
		var map = Open<UI_TownMap>();
		map.Init();
		Frames(3);
		Equal("Melda(250.0, -100.0),Polt(0.0, 0.0)", Marks(map.npcsList));
		Equal("Bee(100.0, -200.0)", Marks(map.oobletsList));
		// An available project is listed and a done one is not.
		True(map.availableTownProjects.Contains(TownProjectTag.houseFixUp0) && !map.availableTownProjects.Contains(TownProjectTag.scanner));
		StartsWith("Tinstle Task!(0.0, 0.0)", Marks(map.tinstleTasksList));
		// Moving to (0, 0, 100) gives (0, -400) a frame later.
		melda.transform.position = new Vector3(0, 0, 100);
		Frames(1);
		StartsWith("Melda(0.0, -400.0)", Marks(map.npcsList));
		Press("Cancel");
		True(map.closing);
	}
}
