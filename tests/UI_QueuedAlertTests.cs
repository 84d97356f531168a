/*
 * Checks the queued alert. Two alerts play one after another, the first typed in gradually. A
 * modal opening hides it, and once the modal closes its text is complete. The queue then moves to
 * the next message and ends empty with the alert closed.
 */
using Xunit;
using static Xunit.Assert;

public class UI_QueuedAlertTests : CleanLogTest
{
	[Fact]
	public void PlayInTurn_PauseUnderModal_ResumeWritten()
	{
		var queue = UIManager.I().alertQueue;
		string hello = "Hello there, you lovely farmer";
		UI_QueuedAlert.NewAlert_B(hello, 0.5f);
		UI_QueuedAlert.NewAlert_B("Next", 0.5f);
		TMPro.TMP_Text Shown() => UI_QueuedAlert.instance.GetComponentInChildren<TMPro.TMP_Text>();
		// Waits up to 40 frames for the alert to exist and show any text; that text must be a
		// prefix under 30 characters, so it is mid-typing.
		for (int i = 0; i < 40 && (UI_QueuedAlert.instance == null || Shown().text.Length == 0); i++) Frames(1);
		True(Shown().text.Length < 30 && hello.StartsWith(Shown().text));
		Open<UI_ConfirmationDialog>();
		Frames(6);
		False(IsOpen<UI_QueuedAlert>());
		UI_ConfirmationDialog.instance.BeginInstantClose();
		Frames(2);
		Equal(hello, Shown().text);
		Frames(10);
		Equal("Next", queue[0].msg);
		Frames(20);
		Empty(queue);
		False(IsOpen<UI_QueuedAlert>());
	}
}
