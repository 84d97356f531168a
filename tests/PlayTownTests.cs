/*
 * Plays the town's shops, boards, task board, photo booth and Oobnet groceries from a fresh game
 * with key presses and button clicks. It then checks the resulting money text, panels, header or
 * spawned pickups. Shared helpers set up the Oobnet, capture console output so a test can require
 * that no exception text was written, and add child components under a transform. Where a test
 * builds a scene object, it fills the required fields in the Ahead callback before any press, so
 * the interaction finds them set.
 */
using UnityEngine;
using Xunit;

/// <summary>The town as a player plays it after New Game: its shops, boards and machines, each used with the player's own
/// inputs and the panels' own buttons.</summary>
public class PlayTownTests : GameTest
{
    static InventoryContainer Pockets => InventoryManager.PlayerInv();

    /// <summary>The Oobnet at a terminal with its signal, once the player has seen it.</summary>
    static void OnTheOobnet()
    {
        InPlay();
        Playing();
        // The seen state and a signal are both in place before the press, so that it opens the
        // Oobnet home the callers click in.
        QuestManager.I().oobnet_state = EventChain_Oobnet.EventState.sawOobnet;
        var signal = new GameObject("signal").AddComponent<OobnetSignal>();
        Ahead<Oobnet_Interactor>(t => t.oobnetSignal = signal);
        Press("Context1");
        Frames(20, 0.05f);
    }

    [Fact]
    public void InThePlayersShop_TheWalletCountsTheSales()
    {
        InPlay();
        GoTo(SceneTag.playerShop);
        Playing();
        Ahead<PlayerShopCounter>();
        // A display at (5, 0, 5) holding one Honey gives the shop day exactly one sale, so the
        // wallet must read exactly Honey's MerchantPrice.
        TileStuff.TileManager.I().TryToSpawnItemAt(SceneTag.playerShop, new Vector3(5f, 0f, 5f), (PlaceableItem)Item("ShopDisplay"), 0).contents.Add(Item("Honey"), 1, false);
        Press("Context1");
        Frames(120, 0.05f);
        Assert.Equal(Item("Honey").MerchantPrice() + " Gummies", UI_GameHUD.instance.playerMoney.text);
    }

    [Fact]
    public void ThePlennysBoard_DeclineWithNoOrderHighlighted_DoesNothing()
    {
        InPlay();
        Playing();
        // The oobnetEvents state is set so the board opens its order list.
        QuestManager.I().oobnet_state = EventChain_Oobnet.EventState.oobnetEvents;
        Ahead<QuestBoardLauncher>();
        Press("Context1");
        Frames(20, 0.05f);
        // MenuAction with no order highlighted must write no exception text to the console and
        // must leave the board's panel open.
        Assert.DoesNotContain("Exception", Logged(() => Press("MenuAction")));
        Assert.NotNull(Opened<UI_QuestBoardQuests>());
    }

    /// <summary>What the game writes to its log while the action runs.</summary>
    static string Logged(System.Action action)
    {
        // Console.Out is swapped for a StringWriter and restored in finally, so the console comes
        // back even when the action throws; in that case the exception passes on and no text is
        // returned.
        var log = new System.IO.StringWriter();
        System.IO.TextWriter console = System.Console.Out;
        System.Console.SetOut(log);
        try { action(); }
        finally { System.Console.SetOut(console); }
        return log.ToString();
    }

    [Fact]
    public void TheTaskBoard_OnAPad_ShowsTheNextTaskSubmittedBehindTheFirst()
    {
        InPlay();
        Playing();
        Ahead<TinstleTaskLauncher>();
        Press("Context1");
        Frames(20, 0.05f);
        var rows = UI_TinstleTasks_New.instance.lbh.uiList.items;
        // One submit event is reused for both rows, the way a pad sends it, instead of a pointer
        // click.
        var submit = new UnityEngine.EventSystems.BaseEventData(UnityEngine.EventSystems.EventSystem.current);
        Assert.DoesNotContain("Exception", Logged(() =>
        {
            foreach (int i in new[] { 0, 1 })
            {
                UnityEngine.EventSystems.ExecuteEvents.Execute(rows[i].transform.Find("btn").gameObject, submit, UnityEngine.EventSystems.ExecuteEvents.submitHandler);
                Frames(10, 0.05f);
            }
        }));
        Assert.Equal("Fix up the house", UI_TinstleTaskInitiate.instance.tpheader.text);
    }

    /// <summary>
    /// Makes a named child GameObject under parent with its local placement kept
    /// (worldPositionStays false) and returns the new T on it.
    /// </summary>
    static T Part<T>(Transform parent, string name) where T : Component
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return go.AddComponent<T>();
    }

    [Fact]
    public void APhotoBoothShot_OnThisBuild_OffersNoDownload()
    {
        InPlay();
        Playing();
        new GameObject("light").AddComponent<LightingSystem>();
        Ahead<PhotoBooth>(b =>
        {
            (b.numberOfShots, b.enterTiming, b.exitTiming) = (1, new float[4], new float[4]);
            b.animHook = b.curtain = b.curtain_open = b.curtain_closed = b.transform;
            b.curtainMaterial = b.flashMaterial = Blank<Material>("m");
            b.curtains = new[] { Blank<Texture2D>("red") };
            (b.flashLight, b.cam, b.curves) = (Part<Light>(b.transform, "flash"), Part<Camera>(b.transform, "cam"), Part<UnityStandardAssets.ImageEffects.ColorCorrectionCurves>(b.transform, "curves"));
            // The overlay is a 720 by 800 RGBA32 texture with no mipmaps.
            b.overlay = new Texture2D(720, 800, TextureFormat.RGBA32, false);
            b.displayPose = Part<PhotoBoothPoseGrp>(b.transform, "pose");
        });
        // Money is set to 10 before the confirmation dialog is answered Yes.
        InventoryManager.I().money = 10;
        Press("Context1");
        Frames(20, 0.05f);
        UI_ConfirmationDialog.instance.Yes();
        Frames(20, 0.05f);
        Click("UIManager/UI/UI_PhotoPlanner/done", 60);
        Assert.False(UI_ShowPhoto.instance.downloadButton.activeSelf);
    }

    [Fact]
    public void GroceriesBoughtOnline_WithFullPockets_AreDroppedAtThePlayersFeet()
    {
        OnTheOobnet();
        // Ten different items are added one each to fill the pockets, so the bought Flour has no
        // room.
        foreach (string f in new[] { "stone", "Honey", "berry", "carrot", "gem", "planklet", "seed", "Caroot", "WildBerries", "WildMushroom" })
            Pockets.Add(Item(f), 1);
        InventoryManager.I().money = 100;
        Click("UIManager/UI/UI_OobnetHome/buttons/groceries");
        Click(UI_OobnetGroceries.instance.list.uiList.items[0].GetComponentInChildren<UnityEngine.UI.Selectable>().gameObject);
        Click("UIManager/UI/UI_Oobnet_Purchase/buy");
        // With 100 money the first grocery is bought, and it must appear in the world as a Pickup
        // holding Flour.
        Assert.Contains(Object.FindObjectsOfType<PickupSpawner.Pickup>(), p => p.item == Item("Flour"));
    }
}
