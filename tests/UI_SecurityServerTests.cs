/*
 * Checks the security server intro. OpenServer adds the given number of following ooblets, creates
 * the event chain and a previewSpawn object, then opens the server in intro mode. With none
 * following, the intro logs off for too few ooblets and closes without a battle. With one, the
 * battle planner opens, and cancelling it exits.
 */
using UnityEngine;
using static Xunit.Assert;

public class UI_SecurityServerTests : CleanLogTest
{
	UI_SecurityServer server;

	void OpenServer(int following)
	{
		for (int i = 0; i < following; i++)
			OobletManager.I().playerOoblets.Add(new PlayerOoblet { stats = new OobletStats { status = OobletStats.Status.following } });
		new GameObject("chain").AddComponent<EventChain_BungleHQ>();
		new GameObject("previewSpawn");
		(server = Open<UI_SecurityServer>()).Init(UI_SecurityServer.DisplayTypes.intro, 0.2f);
	}

	/// <summary>
	/// Exited means the server is closing and the chain state is anything but serverDone.
	/// </summary>
	bool Exited() => server.closing && EventChain_BungleHQ.GetES() != EventChain_BungleHQ.EventState.serverDone;

	[Xunit.Fact]
	public void Intro_MoreServerOoblets_ExtraTextThenExit()
	{
		OpenServer(0);
		// Polls up to 100 frames for the intro to finish.
		for (int i = 0; i < 100 && !Exited(); i++) Frames(1);
		Equal("> CONNECTING...\n> INTRUDER FOUND\n> TOO FEW OOBLETS. LOGGING OFF\n", Str(server, "intro"));
		True(server.closing && !IsOpen<UI_BattlePlanner>());
	}

	[Xunit.Fact]
	public void Intro_OtherwiseOpensTheBattle_CancelExits()
	{
		OpenServer(1);
		Frames(100);
		True(IsOpen<UI_BattlePlanner>() && !Exited());
		Tap(UI_BattlePlanner.instance, "cancel");
		Frames(2);
		True(Exited());
	}
}
