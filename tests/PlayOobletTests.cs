/*
 * Plays the player's ooblets from a new game. The tests leave an ooblet at the wildlands spot and
 * take it back, hand in a seed for the wildlands challenge, find the hiding ooblet in town, pet an
 * ooblet from the journal, and play dance battles by mouse and pad. AtTheWildlandsBox and
 * LeaveTheFirstOoblet are the shared steps: going to the wildlands, opening the deposit panel and
 * leaving the first following ooblet. Battles begin through
 * PanelOpenersTests.IntoTheServersBattle. Asserts read ooblet status, components on ooblet
 * controllers, panel texts and BattleHandler counters.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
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
        PanelOpenersTests.Ahead<OobletDepositInteractor>("deposit");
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
        // Going to the farm and back to the wildlands reloads the scene. The mossbun's controller
        // should then carry DepositedOoblet, so it stays about the spot.
        OobletStats mossbun = InPlayWithAFollowingMossbun();
        AtTheWildlandsBox();
        LeaveTheFirstOoblet();
        Press("Cancel");
        GoTo(SceneTag.playerFarm);
        AtTheWildlandsBox();
        Assert.NotNull(mossbun.OC().GetComponent<DepositedOoblet>());
    }

    [Fact]
    public void ASeedHandedInForTheChallenge_IsNamedInTheQuestion_FillsTheMeter_AndThePanelCloses()
    {
        InPlay();
        // A give-seed challenge for bees, ending on day 3, is set directly. A gleamy bee bulb is
        // put in the pockets to hand in.
        QuestManager.I().wildlandsC = new WildlandsChallenge { wildlandsChallengeType = WildlandsChallenge.WildlandsChallengeType.giveSeed, ooblet = OobletSpecies.bee, endsOnDay = 3 };
        InventoryManager.PlayerInv().Add(Item("GleamyBeeBulb"), 1);
        AtTheWildlandsBox();
        Click(UI_Wildlands.instance.deposit_lbh.uiList.items[0].transform.Find("btn").gameObject);
        // Only the seed that qualifies has a row whose button is not disabled, and the first such
        // row is chosen.
        GameObject seed = UI_FilteredInventoryList.instance.renderedItems.uiList.items.First(r => !r.GetComponentInChildren<AltButtonJuice2>().IsDisabled());
        Click(seed.transform.Find("btn").gameObject);
        Click("UIManager/UI/UI_Wildlands/doneButton/done");
        Assert.StartsWith("Submit the Gleamy Bee Seed?", UI_ConfirmationDialog.instance.text.text);
        // After Yes and 60 frames, the one seed is expected to fill the meter to 25 of 100.
        Click("UIManager/UI/UI_ConfirmationDialog/box/yuh", 60);
        Assert.Equal("25/100", UI_Wildlands.instance.points.text);
        Press("Cancel");
        Frames(20, 0.05f);
        Assert.Null(Opened<UI_Wildlands>());
    }

    [Fact]
    public void AnOobletLeftInTheWildlands_ShowsInThePanelsList_AndIsTakenBackFromIt_InOneBody()
    {
        OobletStats mossbun = InPlayWithAFollowingMossbun();
        AtTheWildlandsBox();
        LeaveTheFirstOoblet();
        GameObject row = UI_Wildlands.instance.oobletList.list.uiList.items[0].transform.Find("btn").gameObject;
        var rightClick = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Right };
        // Right-clicking the row takes the ooblet back at once. One frame later there must be
        // exactly one controller for those stats, not a second copy.
        ExecuteEvents.Execute(row, rightClick, ExecuteEvents.pointerClickHandler);
        Assert.Equal(OobletStats.Status.following, mossbun.status);
        Frames(1);
        Assert.Single(Object.FindObjectsOfType<OobletController>(), c => c.stats == mossbun);
    }

    [Fact]
    public void AfterEachTurnOfADanceBattle_TheHandShowsItsCardsOnce()
    {
        PanelOpenersTests.IntoTheServersBattle(out _);
        Press("EndTurn");
        Frames(2);
        Transform shown = GameObject.Find("UIManager/UI/UI_BattleShowHand/cards").transform;
        // Only active card objects are counted, and after a turn their number must equal the
        // hand's size, so no card is shown twice.
        Assert.Equal(BattleHandler.I().hand.Count, shown.Cast<Transform>().Count(c => c.gameObject.activeSelf));
    }

    [Fact]
    public void TheTooltipOfTheCardPointedAt_GoesWithTheHand_WhenTheBattleIsOver()
    {
        PanelOpenersTests.IntoTheServersBattle(out _);
        GameObject card = Opened<UI_BattleShowHand>().cards[0].root.Find("cardButton").gameObject;
        // A pointer-enter on the first card opens its tooltip. Fleeing ends the battle, and the
        // tooltip must close along with the hand.
        ExecuteEvents.Execute(card, new PointerEventData(EventSystem.current), ExecuteEvents.pointerEnterHandler);
        Assert.NotNull(Opened<UI_BattleCardTooltip>());
        Press("FleeBattle");
        Frames(40, 0.05f);
        Assert.Null(Opened<UI_BattleCardTooltip>());
    }

    [Fact]
    public void AnOobletPetFromTheJournal_CanBePetAgainTheNextDay()
    {
        OobletStats mossbun = InPlayWithAFollowingMossbun();
        ToTheJournalsFirstFollower();
        Click("UIManager/UI/UI_GrumboireNewOoblets/info/menu/pet");
        // Jumping to just before morning runs the night. Dismissing the summary brings the new
        // day, where petToday must have been reset.
        GameManager.I().ticksAsFloat = GameManager.morningTick - 1;
        Frames(80);
        Click("UIManager/UI/UI_DaySummary/done");
        Assert.False(OobletManager.I().GetPlayerOobletByStats(mossbun).petToday);
    }

    [Fact]
    public void TheHidingOoblet_FoundInTown_FollowsThePlayerToTheWildlands()
    {
        InPlay();
        EventChain_Cola_A.SetES(EventChain_Cola_A.EventState.done);
        // The same spot string links the challenge's spawn spot to the LocateOoblet placed ahead,
        // so finding it there counts for the challenge.
        string spot = "badgetownWell";
        QuestManager.I().wildlandsC = new WildlandsChallenge { wildlandsChallengeType = WildlandsChallenge.WildlandsChallengeType.findOoblet, ooblet = OobletSpecies.bee, findOobSpawnSpot = spot, endsOnDay = 3 };
        OobletManager.I().hidingWildlandsOoblet = OobletLibrary.Get().GetOobletType(OobletSpecies.bee).Clone();
        GoTo(SceneTag.newBadgetown_whitebox);
        Playing();
        Ahead<LocateOoblet>(l => (l.wildlandsSpawnSpot, l.spotId, l.cameraHook, l.playerDialogue) = (true, spot, l.transform, "Found you!"));
        Press("Context1");
        Frames(40, 0.05f);
        Press("Select");
        GoTo(SceneTag.badgetownWilds);
        Assert.NotNull(OobletManager.I().hidingWildlandsOoblet.OC().GetComponent<FollowBaby>());
    }

    [Fact]
    public void OnAPad_TheBattlesCardsArePickedWithLeftAndRight_AndDancedWithSelect()
    {
        PanelOpenersTests.IntoTheServersBattle(out _);
        PickUpAPad();
        Rewired.Player input = Rewired.ReInput.players.GetPlayer(0);
        // UI Horizontal is held right for a single frame and then released, so the pick moves by
        // one card.
        input.SetAxis("UI Horizontal", 1f);
        Frames(1, 0.05f);
        input.SetAxis("UI Horizontal", 0f);
        Press("Select");
        // Dancing the picked card with Select should use one beat of the turn.
        Assert.Equal(BattleHandler.I().beatsPerTurn - 1, BattleHandler.I().beatsLeft);
    }

    [Fact]
    public void AnOobletLeftInTheWildlands_SentHomeFromTheJournal_StaysAtHome()
    {
        OobletStats mossbun = InPlayWithAFollowingMossbun();
        AtTheWildlandsBox();
        LeaveTheFirstOoblet();
        Press("Cancel");
        Press("Grumboire");
        Click("UIManager/UI/UI_GrumboireModal/tabs/ooblets");
        GameObject row = UI_GrumboireNewOoblets.instance.oobletList.othersList.list.uiList.items[0].transform.Find("btn").gameObject;
        // A right click on the row in the journal's list of other ooblets sends the ooblet home.
        // Returning to the wildlands must not bring it back.
        ExecuteEvents.Execute(row, new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Right }, ExecuteEvents.pointerClickHandler);
        Press("Cancel");
        GoTo(SceneTag.playerFarm);
        AtTheWildlandsBox();
        Assert.Equal(OobletStats.Status.atHome, mossbun.status);
    }

    [Fact]
    public void TheGummiesOfAWonBattle_CountAsEarnedInTheDaysSummary()
    {
        PanelOpenersTests.IntoTheServersBattle(out _);
        int before = InventoryManager.I().money;
        // pointsToWin is lowered to 3 so the first card played can end the battle in a win within
        // 40 frames.
        BattleHandler.I().pointsToWin = 3;
        Click(Opened<UI_BattleShowHand>().cards[0].root.Find("cardButton").gameObject, 40);
        Assert.NotEqual(before, InventoryManager.I().money);
        // The money gained must match moneyEarned since the last sleep, which is the count the day
        // summary reports.
        Assert.Equal(InventoryManager.I().money - before, Stats.Statistics.I().GetCountOfAction_SinceSleep(Stats.ActionType.moneyEarned));
    }
}
