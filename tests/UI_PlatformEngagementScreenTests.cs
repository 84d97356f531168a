/*
 * Checks the start screen gives a newly added joystick to player 0, shows a Press <sprite> To
 * Start prompt, and closes on Context1.
 */
using static Xunit.Assert;

public class UI_PlatformEngagementScreenTests : CleanLogTest
{
	[Xunit.Fact]
	public void PadsToPlayer_StartGoesOn()
	{
		var pad = Rewired.ReInput.controllers.AddJoystick("pad");
		var screen = Open<UI_PlatformEngagementScreen>();
		screen.SetTextForPlatform();
		Frames(3);
		Contains(pad, Rewired.ReInput.players.GetPlayer(0).controllers.Joysticks);
		Matches("^Press <sprite name=\"\\w+\"> To Start$", Str(screen));
		Press("Context1");
		True(screen.closing);
	}
}
