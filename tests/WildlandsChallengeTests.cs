using UnityEngine;
using Xunit;

/// <summary>The wildlands' challenge to find a hiding ooblet, in a new game in play.</summary>
public class WildlandsChallengeTests : GameTest
{
    [Fact]
    public void AFinishedHidingChallenge_FreesItsSpot_AtTheNightsEnd()
    {
        InPlay();
        QuestManager.I().wildlandsC = null;
        Random.InitState(5); // the challenge drawn is to find a hiding ooblet
        WildlandsChallenge.Get(true).done = true;
        GameManager.I().ticksAsFloat = GameManager.morningTick - 1;
        Frames(80);
        Click("UIManager/UI/UI_DaySummary/done");
        Click("UIManager/UI/UI_OobletSummary/done");
        Assert.Empty(QuestManager.I().usedFindSpots);
    }
}
