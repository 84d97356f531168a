using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The world's event chains, the Oobnet, the mailbox, the arcade, the photo wall and the Gotsapon as a player
/// meets them after New Game.</summary>
public class PlayEventsTests : GameTest
{
    static string Text(Transform root, string path) => root.Find(path).GetComponent<TMPro.TMP_Text>().text;

    [Fact]
    public void AfterAVisitToPortForward_TheDaysChallengesCanAskForAGleamySeed()
    {
        InPlay();
        Badges.BadgeManager.I().gotBadges.AddRange(Badges.BadgeLibrary.Get().badges.Select(b => b.tag)); // no badge left to earn
        GoTo(SceneTag.portForward);
        GameManager.I().ticksAsFloat = GameManager.morningTick - 1; // up all night there
        Frames(80);
        Click("UIManager/UI/UI_DaySummary/done");
        Click("UIManager/UI/UI_OobletSummary/done");
        var rows = Opened<UI_GameHUD>().dailies.lbh.uiList.items;
        Assert.Contains("Collect a gleamy seed", rows.Select(r => Text(r.transform, "description")));
    }
}
