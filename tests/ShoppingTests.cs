using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>In a new game in play: the town's shops hold stock (the world shop's shelf, the salon's chairs, the
/// web shop's pages) and sell once; the web shop's petition lets the player leave; the player's own shop sells, closes
/// with its summary and shows its upgrades.</summary>
public class ShoppingTests : GameTest
{
    static InventoryManager Inv => InventoryManager.I();

    /// <summary>A world object with its interactor, placed in front of the player as a scene holds it.</summary>
    static T Ahead<T>(string name) where T : MonoBehaviour
    {
        var go = new GameObject(name);
        go.transform.position = Player.instance.transform.position + Player.instance.transform.forward * 1.5f;
        T thing = go.AddComponent<T>();
        go.AddComponent<Interactable>();
        return thing;
    }

    /// <summary>The player's context button at what they look at, and a moment for it to take effect.</summary>
    static void Use(string button = "Context1")
    {
        Frames(2, 0.05f);
        Press(button);
        Frames(20, 0.05f);
    }

    static string Label(ListBehaviourHandler list, int i) => list.uiList.items[i].GetComponentInChildren<ToolTippableUI>().aButton;

    static string Error() => UIManager.I().GetOpenPanel<UI_ErrorTip>()?.textContainer.text;

    /// <summary>A salon chair's list, the chair used in a new game.</summary>
    static ListBehaviourHandler Chair(HairLauncher.Launches launches)
    {
        InPlay();
        Playing();
        Ahead<HairLauncher>("salon chair").launches = launches;
        Use();
        return launches == HairLauncher.Launches.colour ? UI_HairColourChooser.instance.hairList : UI_HairChooser_New.instance.hairList;
    }

    [Fact]
    public void TheSalon_ListsTheNewGamesHairFirst_ThenTheHairdosItSells()
    {
        var list = Chair(HairLauncher.Launches.hair);
        Assert.Equal((Item("BobHair"), 2), (Inv.hair, list.uiList.items.Length));
        Assert.Equal(("", "buy"), (Label(list, 0), Label(list, 1)));
    }

    [Fact]
    public void TheSalon_ListsItsFaceFuzz_WithNoneToRemoveIt()
    {
        var list = Chair(HairLauncher.Launches.facialHair);
        Assert.Equal(("remove facial hair", "buy"), (Label(list, 0), Label(list, 1)));
    }

    [Fact]
    public void TheSalon_ListsItsColours_TheWornOneCurrent()
    {
        var list = Chair(HairLauncher.Launches.colour);
        Assert.Equal(("", "buy", "buy"), (Label(list, 0), Label(list, 1), Label(list, 2)));
    }

    /// <summary>The web at a terminal with its signal, the Oobnet's story at that step.</summary>
    static void AtTheTerminal(EventChain_Oobnet.EventState state)
    {
        InPlay();
        Playing();
        QuestManager.I().oobnet_state = state;
        var signal = new GameObject("signal").AddComponent<OobnetSignal>();
        Ahead<Oobnet_Interactor>("terminal").oobnetSignal = signal;
        Use();
    }

    [Fact]
    public void TheWebShop_ShowsItsFurnitureAndClothes()
    {
        AtTheTerminal(EventChain_Oobnet.EventState.sawOobnet);
        Click("UIManager/UI/UI_OobnetHome/buttons/furniture");
        Assert.Equal(3, UI_OobnetFurniture.instance.list.uiList.items.Length);
        Press("Cancel");
        Frames(20, 0.05f);
        Click("UIManager/UI/UI_OobnetHome/buttons/clothes");
        Assert.Equal(4, UI_OobnetClothes.instance.list.uiList.items.Length);
    }

    [Fact]
    public void TheWebShopsFirstVisit_ThePetitionSigned_LetsThePlayerLeave()
    {
        AtTheTerminal(EventChain_Oobnet.EventState.seeOobnetFirstTime);
        Press("Cancel");
        Assert.Equal("Check out the petition before exiting!", Error());
        Click("UIManager/UI/UI_OobnetHome/buttons/petition");
        Button sign = UI_OobnetPetition.instance.interactableButton;
        EventSystem.current.SetSelectedGameObject(sign.gameObject);
        Frames(60, 1f / 60f);
        for (int i = 0; i < 3; i++) Click(sign.gameObject);
        Assert.Equal((EventChain_Oobnet.EventState.sawOobnet, GameManager.GameState.normal), (EventChain_Oobnet.GetES(), GameManager.I().currentState));
        Assert.Null(Opened<UI_OobnetModal>());
    }

    /// <summary>The shop's goods on a shelf, as the shop puts them there.</summary>
    static ShopInventory.ShopItem OnAShelf(string item)
    {
        InPlay();
        Playing();
        var shelf = Ahead<PurchaseHook>("shelf");
        ShopInventory.ShopItem stock = System.Array.Find(ShopManager.I().furnitureShop.availableItems, s => s.item == Item(item));
        ShopManager.I().CreateSellable(stock, shelf);
        Frames(2, 0.05f);
        return stock;
    }

    [Fact]
    public void AShelfsGoods_SellAtTheContextButton_AndSoDoTheGoodsPutBack()
    {
        var lamps = OnAShelf("lamp");
        Inv.money = 100;
        Use();
        Click("UIManager/UI/UI_Purchase_New2/box/buy");
        Use();
        Click("UIManager/UI/UI_Purchase_New2/box/buy");
        Assert.Equal((20, 1), (Inv.money, lamps.quantity));
    }

    [Fact]
    public void Buy_PressedAgainWhileTheDialogCloses_BuysOnce()
    {
        var rug = OnAShelf("RoundRug");
        Inv.money = 100;
        Use();
        var buy = GameObject.Find("UIManager/UI/UI_Purchase_New2/box/buy");
        Click(buy, 1);
        Click(buy, 1);
        Assert.Equal((100 - rug.item.BuyPrice(), 0), (Inv.money, rug.quantity));
    }

    /// <summary>In the player's shop, its counter in front of the player and a display with honey on it.</summary>
    static void InTheShop()
    {
        InPlay();
        GameManager.I().sceneTransition = new SceneTransition(SceneTag.playerShop, 0.2f, 0.2f);
        GameManager.I().BeginLoadScene();
        Frames(30, 0.05f);
        Playing();
        Ahead<PlayerShopCounter>("counter");
        var display = TileStuff.TileManager.I().TryToSpawnItemAt(SceneTag.playerShop, new Vector3(5f, 0f, 5f), (PlaceableItem)Item("ShopDisplay"), 0);
        display.contents.Add(Item("Honey"), 2, false);
    }

    [Fact]
    public void ThePlayersShop_SellsOffItsDisplays_AndClosingShowsTheDaysSummary()
    {
        InTheShop();
        Inv.money = 0;
        Use();
        Frames(220, 0.05f);
        int price = Item("Honey").MerchantPrice();
        Assert.Equal((2 * price, 2), (Inv.money, PlayerShopManager.I().purchaseHistory.Count));
        Use();
        var summary = Opened<UI_PlayerShopSummary>();
        Assert.Equal("Honey", summary.list.uiList.items[0].transform.Find("stat_details/nameTxt").GetComponent<TMP_Text>().text);
    }

    [Fact]
    public void ThePlayersShopCounter_ShowsTheShopsUpgrades()
    {
        InTheShop();
        Use("Context2");
        Assert.Equal(3, Opened<UI_PlayerShopCatalog>().rewardlbh.uiList.items.Length);
    }
}
