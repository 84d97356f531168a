using static Xunit.Assert;

public class UI_PlatformEngagementScreenTests : G6Legacy
{
	[Xunit.Fact]
	public void PadsToPlayer_StartGoesOn()
	{
		var pad = Rewired.ReInput.controllers.AddJoystick("pad");
		data.inputSpritesLibrary = New<InputSpritesLibrary>();
		View<UI_PlatformEngagementScreen>("m_text=t g:UnityEngine.CanvasGroup");
		var screen = Open<UI_PlatformEngagementScreen>();
		screen.SetTextForPlatform();
		Frames(3);
		Contains(pad, Rewired.ReInput.players.GetPlayer(0).controllers.Joysticks);
		Equal("Press <sprite name=\"Context1\"> To Start", Str(screen));
		Press("Context1");
		True(screen.closing);
	}
}
