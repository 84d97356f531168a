using Xunit;

public class UI_ConfirmationDialogTests : G3Test
{
	UI_ConfirmationDialog Open(string text, bool holdOnly = false)
	{
		DialogView();
		var d = UIManager.I().GetPanel<UI_ConfirmationDialog>();
		d.Init(text, 120, holdOnly);
		return d;
	}

	[Fact]
	public void YesOrTheHold_RunTheActionAndClose()
	{
		var d = Open("Sure?");
		int yes = 0;
		d.action += () => yes++;
		Assert.Equal(("Sure?", 120f), (d.text.text, d.box.anchoredPosition.y));

		d.Yes();
		Assert.Equal(1, yes);
		Assert.True(UI_ConfirmationDialog.ClosedOrClosing());

		d = Open("Delete?", true);
		d.holdAction += () => yes++;
		d.Yes();
		Assert.False(d.closing);
		d.HoldYes();
		Assert.True(yes == 2 && d.closing);
	}

	[Fact]
	public void NoAndCancel_RunCancelAction_UnlessDisabled()
	{
		var d = Open("Quit?");
		int no = 0, alt = 0;
		d.cancelAction += () => no++;
		d.altCancelAction += () => alt++;
		d.DisableCancelBtn();
		d.No();
		Press("Cancel");
		Assert.False(d.closing);
		d.AltNo();
		Assert.Equal((0, 1, true), (no, alt, d.closing));
		Frames(1);

		Open("Again?").cancelAction += () => no++;
		Press("Cancel");
		Assert.Equal(1, no);
		Assert.True(UI_ConfirmationDialog.ClosedOrClosing());
	}
}
