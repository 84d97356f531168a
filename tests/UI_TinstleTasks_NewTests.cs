/*
 * Checks the task list. Tasks marks one project done, one active and seen, and one hidden, then
 * opens the list. Rows are ordered active, locked, hidden (shown as "?"), then complete.
 * Submitting a locked row opens nothing. Submitting the active row opens the prompt without its
 * buttons but with the beacon message, and each Cancel closes one layer.
 */
using System.Linq;
using TownProjects;
using Xunit;
using static Xunit.Assert;
using static TownProjects.TownProjectTag;

public class UI_TinstleTasks_NewTests : SceneObjectTest
{
	/// <summary>
	/// A card's name and status tag as "name|tag".
	/// </summary>
	static string Shows(UnityEngine.Transform card) => Str(card, "btn/bg/taskName_container") + "|" + Str(card, "btn/bg/tag");

	UI_TinstleTasks_New Tasks()
	{
		TownProjectState.Get(legacy_cleanupTrash).Status = TownProjectStatus.done;
		TownProjectState.Get(houseFixUp0).Status = TownProjectStatus.activeSeen;
		TownProjectState.Get(scanner).Status = TownProjectStatus.hidden;
		var list = Open<UI_TinstleTasks_New>();
		list.Init();
		return list;
	}

	[Fact]
	public void Init_ListsTasksByStatus()
	{
		var rows = Tasks().lbh.uiList.items.Select(r => r.transform).ToArray();
		Equal(new[] { "Fix up the house|active", "Build Badgetown's Oobnet tower|locked", "Build the reconstitooter|locked", "?|hidden", "Clean up the trash|complete" }, rows.Select(Shows));
	}

	[Fact]
	public void SubmitShowsTheTask_CancelCloses()
	{
		var list = Tasks();
		Frames(3);
		// Row 1 is locked, so no prompt appears.
		Pick(list.lbh, 1);
		True(UI_TinstleTaskInitiate.instance == null);
		Pick(list.lbh, 0);
		var prompt = UI_TinstleTaskInitiate.instance;
		Equal("Fix up the house", prompt.tpheader.text);
		True(!prompt.transform.Find("buttons").gameObject.activeSelf && prompt.beaconMsg.activeSelf);
		Press("Cancel");
		True(prompt.closing && !list.closing);
		Press("Cancel");
		True(list.closing);
	}
}
