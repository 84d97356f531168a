using UnityEngine;
using static Xunit.Assert;

public class UI_SecurityServerTests : G6Legacy
{
	UI_SecurityServer server;

	void OpenServer(int serverOoblets)
	{
		data.eventLibrary.bungleHq_serverBattle = new OobletStats[serverOoblets];
		new GameObject().AddComponent<EventChain_BungleHQ>();
		new GameObject("previewSpawn");
		View<UI_BattlePlanner>();
		View<UI_SecurityServer>("introText=i i/t:T", p =>
		{
			var seq = p.introText.AddComponent<TerminalSequence>();
			(seq.entries, seq.otherEntries, seq.secondsPerCharacter, seq.pauseAfterEntry) = (new[] { new TextObject("", "hi") }, new[] { new TextObject("", "more") }, 0, 0);
			p.introText.SetActive(false);
		});
		(server = Open<UI_SecurityServer>()).Init(UI_SecurityServer.DisplayTypes.intro, 0.2f);
	}

	static bool Exited() => EventChain_BungleHQ.GetES() == EventChain_BungleHQ.EventState.serverDone;

	[Xunit.Fact]
	public void Intro_MoreServerOoblets_ExtraTextThenExit()
	{
		OpenServer(1);
		Frames(16);
		Equal("hi\nmore\n", Str(server.introText.transform));
		True(Exited() && !IsOpen<UI_BattlePlanner>());
	}

	[Xunit.Fact]
	public void Intro_OtherwiseOpensTheBattle_CancelExits()
	{
		OpenServer(0);
		Frames(16);
		True(IsOpen<UI_BattlePlanner>() && !Exited());
		UI_BattlePlanner.instance.CancelBtn();
		Frames(2);
		True(Exited());
	}
}
