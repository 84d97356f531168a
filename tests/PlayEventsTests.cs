/*
 * Plays through the world's event chains as a player meets them. The tests cover a new day's
 * challenges after a trip, a Plennys Plus order on the Oobnet, an arcade run quit and restarted,
 * and the Oobnet petition signed with the mouse. Each test sets the needed state directly, such as
 * badges, an event state or tickets, then acts through presses and clicks and checks inventory, UI
 * rows or game state. Text reads a TMP text at a child path under a row.
 */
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
        // Contains looks through every challenge row, so the gleamy seed challenge may appear at
        // any position.
        var rows = Opened<UI_GameHUD>().dailies.lbh.uiList.items;
        Assert.Contains("Collect a gleamy seed", rows.Select(r => Text(r.transform, "description")));
    }

    [Fact]
    public void AnOrderHandedInOnTheOobnetsPlennysPlus_PaysMoreThanTheDishesSellFor()
    {
        InPlay();
        Playing();
        OnTheOobnets(EventChain_Oobnet.EventState.sawOobnet, "plennys");
        QuestBoardQuest order = WorldManager.I().plentysPlusQuests[0];
        GameObject row = UI_OobnetPlennys.instance.questBoardComponent.questsLbh.uiList.items[0].transform.Find("btn").gameObject;
        // The first click on the order's row and Yes accept the order. After the wanted items are
        // added to the pockets, the second click and Yes hand it in.
        Click(row);
        UI_ConfirmationDialog.instance.Yes();
        InventoryManager.PlayerInv().Add(order.wanted_itm[0], order.wanted_amt[0]);
        Click(row);
        UI_ConfirmationDialog.instance.Yes();
        Frames(20, 0.05f);
        // The payout must exceed what the same items fetch at merchant price. The message shows
        // the balance if it does not.
        Assert.True(InventoryManager.I().money > order.wanted_amt[0] * order.wanted_itm[0].MerchantPrice(), "paid " + InventoryManager.I().money);
    }

    [Fact]
    public void AnArcadeRunQuitHalfway_LeavesNoDigger_SoTheNextRunDigsWithItsOwn()
    {
        InPlay();
        GoTo(SceneTag.portForward);
        Playing();
        InventoryManager.PlayerInv().Add(ItemLibrary.Get().arcadeTicket, 2, false);
        Ahead<ArcadeCabinet>(c => c.minigame = Resources.Load<GameObject>("Prefabs/ArcadeBittleBurrow"));
        Press("Context1");
        Click("UIManager/UI/UI_ArcadeBittleBurrow_StartScreen/start", 5);
        // The first run's digger is kept so it can be tested later with Unity's overloaded ==
        // operator, which reports a destroyed object as null. Assert.Null would compare as a plain
        // object and miss this, which is why Assert.True is used.
        var firstDigger = Minigames.ArcadeBittleBurrow.ArcadeBittleBurrowPlayer.instance;
        Press("Pause");
        Click("UIManager/UI/UI_QuitMinigame/quit");
        Press("Context1");
        Click("UIManager/UI/UI_ArcadeBittleBurrow_StartScreen/start", 5);
        Assert.True(firstDigger == null, "the quit run's digger is still there");
        Assert.NotNull(Minigames.ArcadeBittleBurrow.ArcadeBittleBurrowPlayer.instance);
    }

    [Fact]
    public void TheOobnetsFirstVisit_WithTheMouse_ThePetitionScrolledByTheWheel_IsSignedAndLeft()
    {
        InPlay();
        Playing();
        OnTheOobnets(EventChain_Oobnet.EventState.seeOobnetFirstTime, "petition");
        Rewired.Player mouse = Rewired.ReInput.players.GetPlayer(0);
        // The scroll axis is held at -1 for 20 frames and then set back to 0, so the page stops
        // scrolling before the sign button is clicked.
        mouse.SetAxis("Scroll", -1f);
        Frames(20, 0.05f);
        mouse.SetAxis("Scroll", 0f);
        GameObject sign = UI_OobnetPetition.instance.interactableButton.gameObject;
        // Three clicks on the petition's button should sign it and leave, returning the Oobnet
        // chain to sawOobnet and the game to its normal state.
        for (int i = 0; i < 3; i++) Click(sign);
        Assert.Equal((EventChain_Oobnet.EventState.sawOobnet, GameManager.GameState.normal), (EventChain_Oobnet.GetES(), GameManager.I().currentState));
    }
}
