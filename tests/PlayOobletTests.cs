using UnityEngine;
using Xunit;

/// <summary>The player's ooblets and the wildlands, played from a new game: leaving ooblets in the wildlands and the
/// wildlands panel.</summary>
public class PlayOobletTests : GameTest
{
    /// <summary>In the wildlands with the deposit spot ahead, its panel opened.</summary>
    static void AtTheWildlandsBox()
    {
        GoTo(SceneTag.badgetownWilds);
        Playing();
        Issue24Tests.Ahead<OobletDepositInteractor>("deposit");
        Press("Context1");
        Frames(10, 0.05f);
    }

    /// <summary>The panel's add button, the first following ooblet chosen.</summary>
    static void LeaveTheFirstOoblet()
    {
        Click("UIManager/UI/UI_Wildlands/ooblets/add");
        Click(UI_GenericOobletList.instance.list.list.uiList.items[0].transform.Find("btn").gameObject);
    }

    [Fact]
    public void AnOobletLeftInTheWildlands_IsAboutTheSpot_WhenThePlayerComesBack()
    {
        InPlay();
        Playing();
        OobletStats mossbun = OobletManager.I().RandomFollowBaby(true, OobletSpecies.mossbun, default, 1);
        AtTheWildlandsBox();
        LeaveTheFirstOoblet();
        Press("Cancel");
        GoTo(SceneTag.playerFarm);
        AtTheWildlandsBox();
        Assert.NotNull(mossbun.OC().GetComponent<DepositedOoblet>());
    }
}
