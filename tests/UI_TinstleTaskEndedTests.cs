/*
 * Marking the tower project done opens the celebration panel with the NPC model on its hook, the
 * task shown as complete, celebration music and a modal behind it. Cancel closes the panel and
 * modal, removes the NPC and restores the earlier music.
 */
using TownProjects;
using Xunit;
using static Xunit.Assert;

public class UI_TinstleTaskEndedTests : SceneObjectTest
{
	[Fact]
	public void CelebratesTheTask_CancelEndsIt()
	{
		var before = MusicManager.I().currentMusic;
		TownProjectState.Get(TownProjectTag.mamooniaTower).BeDone();
		var panel = UI_TinstleTaskEnded.instance;
		Same(panel.npcHook, UINPC.Gat(NPCName.tinstle).transform.parent);
		Equal(("Build the Oobnet tower in Mamoonia", "complete"), (Str(panel.tinstleTaskRenderer, "btn/bg/taskName_container"), Str(panel.tinstleTaskRenderer, "btn/bg/tag")));
		Equal("CelebrationMusic", MusicManager.I().currentMusic.name);
		True(IsOpen<UI_GenericModal>());
		True(CancelCloses(panel));
		True(UI_GenericModal.instance.closing && UINPC.Gat(NPCName.tinstle) == null);
		Same(before, MusicManager.I().currentMusic);
	}
}
