/*
 * Checks the delete-save overlay: Go_Delete shows "Deleting...", runs the action once, then shows
 * "Save deleted!" and closes a few frames later.
 */
using static Xunit.Assert;

public class UI_SavingTests : CleanLogTest
{
	[Xunit.Fact]
	public void GoDelete_RunsWork_SaysDone_Closes()
	{
		var saving = Open<UI_Saving>();
		int runs = 0;
		saving.Go_Delete();
		Frames(2);
		// Subscribed two frames after Go_Delete, yet run once below, so the action is read when
		// the work happens.
		saving.action += () => runs++;
		Equal("Deleting...", Str(saving));
		Frames(4);
		Equal(1, runs);
		Frames(4);
		Equal("Save deleted!", Str(saving));
		False(UI_Saving.ClosingOrClosed());
		Frames(4);
		True(UI_Saving.ClosingOrClosed() && runs == 1);
	}
}
