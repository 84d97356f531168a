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
        QuestManager.I().oobnet_state = EventChain_Oobnet.EventState.oobnetEvents;
        Ahead<QuestBoardLauncher>();
        Press("Context1");
        Frames(20, 0.05f);
        var log = new System.IO.StringWriter();
        System.IO.TextWriter console = System.Console.Out;
        System.Console.SetOut(log);
        try { Press("MenuAction"); }
        finally { System.Console.SetOut(console); }
        Assert.DoesNotContain("Exception", log.ToString());
        Assert.NotNull(Opened<UI_QuestBoardQuests>());
    }

    [Fact]
    public void GroceriesBoughtOnline_WithFullPockets_AreDroppedAtThePlayersFeet()
    {
        OnTheOobnet();
        foreach (string f in new[] { "stone", "Honey", "berry", "carrot", "gem", "planklet", "seed", "Caroot", "WildBerries", "WildMushroom" })
            Pockets.Add(Item(f), 1);
        InventoryManager.I().money = 100;
        Click("UIManager/UI/UI_OobnetHome/buttons/groceries");
        Click(UI_OobnetGroceries.instance.list.uiList.items[0].GetComponentInChildren<UnityEngine.UI.Selectable>().gameObject);
        Click("UIManager/UI/UI_Oobnet_Purchase/buy");
        Assert.Contains(Object.FindObjectsOfType<PickupSpawner.Pickup>(), p => p.item == Item("Flour"));
    }
}
