/*
 * Drives the security server and the journal through key presses and clicks, then reads panel
 * instances and event-chain state afterwards. UseTheServer presses the interact key and runs 80
 * short frames, so the server panel has time to open or respond before anything is read.
 */
using UnityEngine;
using Xunit;

/// <summary>The security server's outcome and text, the journal's first page and its sending an ooblet home.</summary>
public class ServerAndJournalTests : GameTest
{
    static void UseTheServer()
    {
        Press("Context1");
        Frames(80, 0.05f);
    }

    [Fact]
    public void TheServersLostBattle_LeavesItUndone_AndItCanBeTriedAgain()
    {
        // Fleeing the battle started from the server closes the server panel and leaves its event
        // chain not started, so using the server again must reach the battle planner.
        PanelOpenersTests.IntoTheServersBattle(out _);
        Press("FleeBattle");
        Frames(80, 0.05f);
        Assert.True(UI_SecurityServer.instance == null);
        Assert.Equal(EventChain_BungleHQ.EventState.notStarted, EventChain_BungleHQ.GetES());
        UseTheServer();
        Assert.NotNull(Opened<UI_BattlePlanner>());
    }

    [Fact]
    public void WithTooFewOobletsFollowing_TheServerSaysSo()
    {
        InPlay();
        Playing();
        GameManager.I().CreateEventChains();
        PanelOpenersTests.Ahead<SecurityServerTerminal>("server");
        UseTheServer();
        // With no ooblets following, the intro text must end with the refusal line followed by a
        // newline.
        Assert.EndsWith("> TOO FEW OOBLETS. LOGGING OFF\n", UI_SecurityServer.instance.introText.GetComponentInChildren<TMPro.TMP_Text>().text);
    }

    [Fact]
    public void AnOobletSentHomeFromTheJournal_OnTheFarm_IsAboutAtOnce()
    {
        OobletStats mossbun = InPlayWithAFollowingMossbun();
        ToTheJournalsFirstFollower();
        Click("UIManager/UI/UI_GrumboireNewOoblets/info/menu/sendHome");
        // The status changes straight after the click, with no frames stepped, and the ooblet's
        // object already carries a HomeBuddy.
        Assert.Equal(OobletStats.Status.atHome, mossbun.status);
        Assert.NotNull(mossbun.OC().GetComponent<HomeBuddy>());
    }

    [Fact]
    public void TheJournalsFirstPress_OpensItOnAPage()
    {
        InPlay();
        Playing();
        Press("Grumboire");
        Assert.NotNull(Opened<UI_Inventory>());
    }
}
