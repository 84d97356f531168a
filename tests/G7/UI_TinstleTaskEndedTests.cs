using TownProjects;
using UnityEngine;
using Xunit;
using static Xunit.Assert;

public class UI_TinstleTaskEndedTests : G7Test
{
	[Fact]
	public void CelebratesTheTask_CancelEndsIt()
	{
		var before = MusicManager.I().currentMusic = New<MusicTag>("town");
		var tinstle = New<StaticNPCData>();
		tinstle.npc = NPCName.tinstle;
		data.npcLibrary.npcs = new[] { tinstle };
		Task(TownProjectTag.scanner, TownProjectStatus.done);
		TaskList();
		View<UI_GenericModal>();
		var view = View<UI_TinstleTaskEnded>();
		Card(view.tinstleTaskRenderer);
		view.music = New<MusicTag>("party");
		var panel = Open<UI_TinstleTaskEnded>();
		panel.Init(TownProjectTag.scanner);
		Same(panel.npcHook, UINPC.Gat(NPCName.tinstle).transform.parent);
		Equal("do scanner|complete", Shows(panel.tinstleTaskRenderer));
		Equal("party", MusicManager.I().currentMusic.name);
		Frames(3);
		Press("Cancel");
		True(panel.closing && UI_GenericModal.instance.closing && UINPC.Gat(NPCName.tinstle) == null);
		Same(before, MusicManager.I().currentMusic);
	}
}
