using System.Linq;
using TownProjects;
using UnityEngine;
using Xunit;
using static Xunit.Assert;

public class UI_TownMapTests : G7Test
{
	static string Marks(ListBehaviourHandler list) => string.Join(",", list.uiList.items.Select(r => Said(r.transform) + ((RectTransform)r.transform).anchoredPosition));

	[Fact]
	public void MarksFriendsHerdsAndTasks_WhereTheyAre()
	{
		new GameObject("badgetown_topLeft");
		new GameObject("badgetown_bottomRight").transform.position = new Vector3(100, 0, 100);
		data.npcLibrary.npcs = new[] { New<StaticNPCData>() };
		data.npcLibrary.npcs[0].npc = NPCName.polt;
		var polt = NPCStatus.Get(NPCName.polt).npcInScene = new GameObject("polt").AddComponent<NPCController>();
		polt.transform.position = new Vector3(50, 0, 25);
		data.oobletLibrary.speciesData[0].visualName = "Chick";
		var wild = new OobletStats { oobletInWorld = new GameObject("wild") };
		wild.oobletInWorld.transform.position = new Vector3(20, 0, 50);
		RegionLog.Get(SceneTag.newBadgetown_whitebox).herdLogs = new[] { new HerdLog { ooblets = new[] { wild } } };
		Task(TownProjectTag.scanner, TownProjectStatus.active).positionInBadgetown_map = new Vector3(90, 0, 10);
		Task(TownProjectTag.dirigible, TownProjectStatus.done);
		TaskList(TownProjectTag.scanner, TownProjectTag.dirigible);
		var v = View<UI_TownMap>();
		v.map.sizeDelta = new Vector2(500, 400);
		v.npcsList = List(v, "npcs", r => { Text(r, "label"); Add<UnityEngine.UI.Image>(r, "hover/portrait"); Add<UnityEngine.UI.Image>(r, "btn/portrait"); });
		v.oobletsList = List(v, "herds", r => Text(r, "label"));
		v.tinstleTasksList = List(v, "tasks", r => Text(r, "label"));
		var map = Open<UI_TownMap>();
		map.Init();
		Frames(3);
		Equal("(250.0, -100.0)", Marks(map.npcsList));
		Equal("Chick(100.0, -200.0)", Marks(map.oobletsList));
		Equal("Tinstle Task!(450.0, -40.0)", Marks(map.tinstleTasksList));
		polt.transform.position = new Vector3(0, 0, 100);
		Frames(1);
		Equal("(0.0, -400.0)", Marks(map.npcsList));
		Press("Cancel");
		True(map.closing);
	}
}
