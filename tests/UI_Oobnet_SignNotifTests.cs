/*
 * Checks the sign notice closes after Init(1f) even with timeScale 0: still open after 9 frames,
 * closing after 11.
 */
using Xunit;
using static Xunit.Assert;

public class UI_Oobnet_SignNotifTests : CleanLogTest
{
	[Fact]
	public void ClosesAfterItsTime_EvenPaused()
	{
		var notice = Open<UI_Oobnet_SignNotif>();
		UnityEngine.Time.timeScale = 0f;
		notice.Init(1f);
		Frames(9);
		False(notice.closing);
		Frames(2);
		True(notice.closing);
	}
}
