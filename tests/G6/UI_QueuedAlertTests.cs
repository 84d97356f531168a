using Xunit;
using static Xunit.Assert;

public class UI_QueuedAlertTests : G6Legacy
{
	[Fact]
	public void PlayInTurn_PauseUnderModal_ResumeWritten()
	{
		View<UI_QueuedAlert>("-modal container=box box:I box/bg:I box/t:T,NewScrollingText box:WobbleDriver", p => p.tweenTime1 = p.tweenTime2 = p.waitTime2 = 0.1f);
		var queue = UIManager.I().alertQueue;
		string hello = "Hello there, you lovely farmer";
		UI_QueuedAlert.NewAlert_B(hello, 0.5f);
		UI_QueuedAlert.NewAlert_B("Next", 0.5f);
		TMPro.TMP_Text Shown() => UI_QueuedAlert.instance.GetComponentInChildren<TMPro.TMP_Text>();
		Frames(2);
		True(Shown().text.Length < 30 && hello.StartsWith(Shown().text));
		Open<UI_ConfirmationDialog>();
		Frames(3);
		False(IsOpen<UI_QueuedAlert>());
		UI_ConfirmationDialog.instance.BeginInstantClose();
		Frames(2);
		Equal(hello, Shown().text);
		Frames(6);
		Equal("Next", queue[0].msg);
		Frames(10);
		Empty(queue);
		False(IsOpen<UI_QueuedAlert>());
	}
}
