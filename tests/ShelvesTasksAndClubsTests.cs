/*
 * Puts a new game in play and drives shops, decorating, the task board, club joining and the day's
 * end through key presses, clicks and frame steps. IntoTheShops first sets the Cola event chain
 * done, then hooks sceneLoaded to add two PurchaseHook spots to Badgetown's scene as it loads, the
 * first marked as decoration. The shop tests then read what each spot shows. Use presses the
 * interact key and steps twenty short frames. Me is the player's transform, which tests move to
 * stand before a target.
 */
using System.Linq;
using TMPro;
using TownProjects;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>In a new game in play: the shops' shelves, the decorating list, the furniture warning, Tinstle,
/// the task board, the club's starter and Badgetown's mystery cans.</summary>
public class ShelvesTasksAndClubsTests : GameTest
{
    static Transform Me => Player.instance.transform;
    static TownProjectState Task(TownProjectTag tag) => TownProjectState.Get(tag, true);

    static void Use()
    {
        Press("Context1");
        Frames(20, 0.05f);
    }

    /// <summary>Into Badgetown (its club chosen), whose scene holds a decoration shelf spot and a clothes one.</summary>
    static PurchaseHook[] IntoTheShops()
    {
        InPlay();
        // The club-joining test skips this step and instead meets the clubhouse chooser on
        // arrival.
        EventChain_Cola_A.SetES(EventChain_Cola_A.EventState.done);
        var spots = new PurchaseHook[2];
        // The spots are added inside sceneLoaded so they are already in the scene when its own
        // setup fills the shelves.
        System.Action<Scene, LoadSceneMode> scene = (s, m) =>
        {
            (spots[0], spots[1]) = (new GameObject("decor").AddComponent<PurchaseHook>(), new GameObject("clothes").AddComponent<PurchaseHook>());
            spots[0].isDecorationItem = true;
        };
        SceneManager.sceneLoaded += scene;
        try { GoTo(SceneTag.newBadgetown_whitebox); }
        finally { SceneManager.sceneLoaded -= scene; }
        Playing();
        return spots;
    }

    /// <summary>
    /// OnShow reads the item held by the PurchaseableItem created under the spot.
    /// </summary>
    static CollectableItem OnShow(PurchaseHook spot) => spot.GetComponentInChildren<PurchaseableItem>().sellItem.item;

    [Fact]
    public void AShopsSceneLoads_ItsShelfSpotsShowTheirShopsGoods()
    {
        var spots = IntoTheShops();
        Assert.Equal((Item("lamp"), Item("FloppyHat")), (OnShow(spots[0]), OnShow(spots[1])));
    }

    [Fact]
    public void BeforeTheHouseIsFixedUp_FurnitureOnAShelf_ComesWithItsWarning()
    {
        var decor = IntoTheShops()[0];
        // The player is put 1.5 units back from the spot along the player's facing, so the spot
        // becomes the interaction target when Use presses the key.
        Me.position = decor.transform.position - Me.forward * 1.5f;
        Use();
        GameObject warning = UI_Purchase_New2.instance.furnitureWarning;
        Assert.True(warning.activeSelf);
        Assert.Equal("I should fix this place up before I decorate it!", warning.GetComponentInChildren<TMP_Text>().text);
    }

    [Fact]
    public void ABoughtRug_IsOnTheDecoratingList()
    {
        InPlay();
        WorldItemManager.I().playerHouse.repaired = true;
        InventoryManager.PlayerInv().Add(Item("RoundRug"));
        GoTo(SceneTag.playerHouse);
        Playing();
        Press("Decorate");
        Assert.Contains(Opened<UI_NewFurnitureEditor>().furniture, c => c.template == Item("RoundRug"));
    }

    [Fact]
    public void ATasksEnd_CelebratesWithTinstle_WhoseDataIsThere()
    {
        InPlay();
        Playing();
        EventChain_TownProjects.instance.HouseFixupDone(null);
        // Console output goes into log while the lever is used and is restored in finally. The
        // test fails if the log contains "no static data", which would mean the ending had no data
        // to show.
        var log = new System.IO.StringWriter();
        System.IO.TextWriter console = System.Console.Out;
        System.Console.SetOut(log);
        try
        {
            // Ahead places an OobnetLever before the player, set to the Badgetown tower with its
            // own transform as the handle.
            Ahead<OobnetLever>(l => (l.leverTag2, l.handle) = (OobnetSignal.Tower.badgetown, l.transform));
            Use();
        }
        finally { System.Console.SetOut(console); }
        Assert.NotNull(Opened<UI_TinstleTaskEnded>());
        Assert.DoesNotContain("no static data", log.ToString());
    }

    [Fact]
    public void OnceTheHouseIsFixedUp_TheBoardListsTheTowersTask_AndTheReconstitooters()
    {
        InPlay();
        Playing();
        (Task(TownProjectTag.houseFixUp0).Status, Task(TownProjectTag.badgetownOobnetTower).Status, Task(TownProjectTag.reconstitooterNew).Status) = (TownProjectStatus.done, TownProjectStatus.active, TownProjectStatus.available);
        Ahead<TinstleTaskLauncher>();
        Use();
        // Each row's label is read at a fixed child path inside the list item.
        var rows = UI_TinstleTasks_New.instance.lbh.uiList.items.Select(r => r.transform.Find("btn/bg/taskName_container/text").GetComponent<TMP_Text>().text);
        Assert.Contains("Build Badgetown's Oobnet tower", rows);
        Assert.Contains("Build the reconstitooter", rows);
    }

    [Fact]
    public void JoiningAClub_GivesItsStarterOoblet()
    {
        InPlay();
        GoTo(SceneTag.newBadgetown_whitebox);
        // One step back in the chooser, then join and the confirmation, must leave exactly one
        // player ooblet: a following mossbun.
        Click("UIManager/UI/UI_ClubhouseChooser2/previous");
        Click("UIManager/UI/UI_ClubhouseChooser2/join");
        UI_ConfirmationDialog.instance.Yes();
        Frames(20, 0.05f);
        OobletStats starter = Assert.Single(OobletManager.I().playerOoblets).stats;
        Assert.Equal((OobletSpecies.mossbun, OobletStats.Status.following), (starter.species, starter.status));
    }

    [Fact]
    public void ADaysEnd_GrowsAMysteryCanInBadgetown()
    {
        InPlay();
        // The counter is set one day short of mysteryCanGrowDays, so a single day end brings it to
        // the threshold.
        RegionLog.Get(SceneTag.newBadgetown_whitebox).daysSinceMysteryCan = RegionLog.mysteryCanGrowDays - 1;
        // Both clocks are set one tick before morningTick, so the frames that follow cross into
        // morning and open the day's summaries.
        GameManager.I().ticksAsFloat = GameManager.I().timeOfDayInTicks = GameManager.morningTick - 1;
        Frames(30, 0.05f);
        Frames(80);
        Click("UIManager/UI/UI_DaySummary/done");
        Click("UIManager/UI/UI_OobletSummary/done");
        // The Cola chain is set done before entering Badgetown so the chooser does not open, and
        // exactly one StaticPickup_trash must be there.
        EventChain_Cola_A.SetES(EventChain_Cola_A.EventState.done);
        GoTo(SceneTag.newBadgetown_whitebox);
        Assert.Single(Object.FindObjectsOfType<StaticPickup>(), p => p.name == "StaticPickup_trash");
    }

    [Fact]
    public void AClubsTokens_GoToTheTokenPurse_AndBuyOffItsShelf()
    {
        var spot = IntoTheShops()[1];
        (spot.currency, spot.transform.position) = (PurchaseHook.Currency.mimpinsToken, new Vector3(6, 0, 6));
        CollectableItem hat = OnShow(spot), token = ItemLibrary.Get().mimpinsToken;
        InventoryManager.PlayerInv().Add(token, 50);
        Me.position = spot.transform.position - Me.forward * 1.5f;
        // Four frames let the tooltip pick the nearby spot's hat as its header.
        Frames(4, 0.05f);
        Assert.Equal("Floppy Hat", UI_TooltipHUD.instance.headerText.text);
        Use();
        Click("UIManager/UI/UI_Purchase_New2/box/buy");
        // The tokens are counted in the clubhouse token inventory, showing that tokens added to
        // the player inventory went there. Fifty less the hat's token price must remain.
        Assert.Equal(50 - hat.BuyPrice(false, spot.currency), InventoryManager.I().clubhouseTokenInventory.NumberOfThisItem(token));
    }
}
