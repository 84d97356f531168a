using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>The program as host/ starts it: the player's start-up registers the services and opens the project's own
/// data (src/Resources). Panels come from their own views through UIManager; libraries through their own Get().</summary>
public abstract class GameTest : EngineTest, System.IDisposable
{
    /// <summary>The game's statics that a test may have changed go back to what a new start of the program has (the
    /// clock is at frame 0 here, as then), and the player starts.</summary>
    protected GameTest()
    {
        LocalizedLibrary.runtimeTurnedOnLoc = false;
        UI_DepositTest.heldCell = null;
        UI_GrumboireModal.lastPage = UILibrary.GrumboirePage.inventory;
        typeof(UI_GameHUD).GetField("questsShown_preference", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, true);
        typeof(UI_DaySummary).GetField("action", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        EngineLoop.StartPlayer();
    }

    public new void Dispose()
    {
        MetaManager.allowPlay = MetaManager.BuildValidateState.unknown;
        base.Dispose();
    }

    /// <summary>As a validated build would be: the licence check passes from here on.</summary>
    protected static void BehindTheCheck()
    {
        MetaManager.allowPlay = MetaManager.BuildValidateState.success;
    }

    /// <summary>The first scene's object boots the menu, as host/ does.</summary>
    protected static void Boot()
    {
        var firstScene = new GameObject("NewMMController");
        firstScene.SetActive(false);
        firstScene.AddComponent<NewMMController>().onAwake = true;
        firstScene.SetActive(true);
        Frames(90, 0.05f);
    }

    protected const string MainMenuButtons = "UIManager/UI/UI_NewMainMenu/buttons/";

    /// <summary>Booted to the main menu: the EULA agreed to on a fresh data folder, the news panel's Play.</summary>
    protected static void ToTheMenu(bool fresh = true)
    {
        Boot();
        if (fresh) Click("UIManager/UI/UI_Eula/agree");
        Click("UIManager/UI/UI_DevNews/play");
    }

    /// <summary>New Game from the menu, the name typed into the keyboard's field, Done.</summary>
    protected static void NewGame(string name)
    {
        Click(MainMenuButtons + "newGame");
        Frames(40, 0.05f);
        Assert.NotNull(Opened<UI_SaveFileCreator2>());
        UI_NewOnScreenKeyboard.instance.inputField.text = name;
        Click("UIManager/UI/UI_NewOnScreenKeyboard/done");
        Frames(40, 0.05f);
    }

    /// <summary>A new game in play from a fresh data folder, behind the licence check: the player, the HUD, the clock.</summary>
    protected static void InPlay(string name = "Bo")
    {
        BehindTheCheck();
        ToTheMenu();
        NewGame(name);
    }

    /// <summary>Played on until the autosave has written (a minute in), the program started again, and the save loaded
    /// back with the menu's Load and the save's row.</summary>
    protected static void SavedAndLoadedBack(int seconds = 65)
    {
        Frames(seconds, 1f);
        EngineLoop.Reset();
        EngineLoop.StartPlayer();
        ToTheMenu(false);
        Click(MainMenuButtons + "load", 40);
        Click(Opened<UI_MultisaveLoadGame>().saves.items[0].transform.Find("btn").gameObject, 40);
    }

    /// <summary>In play on the farm, a coop placed on the tile two steps ahead of the player, and a bee put in it with
    /// the coop's own panel.</summary>
    protected static TileStuff.TileObject_Furniture ACoopWithABee(out TileStuff.TileData at, out OobletStats bee)
    {
        InPlay();
        Playing();
        Transform me = Player.instance.transform;
        at = TileStuff.TileManager.I().GetTile(SceneTag.playerFarm, me.position + me.forward * 2, true);
        TileStuff.TileObject_Furniture coop = TileStuff.TileManager.I().TryToSpawnItemOnTile(at, (PlaceableItem)Item("Oobcoop3"), 0);
        bee = OobletManager.I().RandomFollowBaby(true, OobletSpecies.bee, default, 5);
        Frames(2, 0.05f);
        Press("Context1");
        Frames(10, 0.05f);
        Click(UI_OobCoopUI.instance.oobletList.uiList.items[0].transform.Find("btn").gameObject);
        Click(UI_GenericOobletList.instance.list.list.uiList.items[0].transform.Find("btn").gameObject);
        Press("Cancel");
        return coop;
    }

    /// <summary>In play, as a loaded scene has it: its main camera, the UI, the input and the player's inventory, past their
    /// first moments.</summary>
    protected static void Playing()
    {
        new GameObject("Main Camera", typeof(Camera), typeof(CameraLerp)) { tag = "MainCamera" };
        UIManager.I();
        InputController.I();
        InventoryManager.I();
        Frames(16);
    }

    /// <summary>A scene's load, as the game's transitions begin it.</summary>
    protected static void GoTo(SceneTag scene)
    {
        GameManager.I().sceneTransition = new SceneTransition(scene, 0.2f, 0.2f);
        GameManager.I().BeginLoadScene();
        Frames(30, 0.05f);
    }

    /// <summary>A scene object just ahead of the player, set as its scene holds it before it wakes.</summary>
    protected static T Ahead<T>(System.Action<T> set = null) where T : MonoBehaviour
    {
        var go = new GameObject(typeof(T).Name);
        go.SetActive(false);
        go.transform.position = Player.instance.transform.position + Player.instance.transform.forward * 1.5f;
        T thing = go.AddComponent<T>();
        go.AddComponent<Interactable>();
        set?.Invoke(thing);
        go.SetActive(true);
        Frames(2, 0.05f);
        return thing;
    }

    /// <summary>A game in play whose player has a baby mossbun following.</summary>
    protected static OobletStats InPlayWithAFollowingMossbun()
    {
        InPlay();
        Playing();
        return OobletManager.I().RandomFollowBaby(true, OobletSpecies.mossbun, default, 1);
    }

    /// <summary>A piece of furniture just ahead of the player, placed in that scene as the player places it, and shown.</summary>
    protected static TileStuff.TileObject_Furniture FurnitureAhead(string item, SceneTag scene)
    {
        Transform me = Player.instance.transform;
        var furniture = new TileStuff.TileObject_Furniture((PlaceableItem)Item(item), scene, me.position + me.forward * 1.5f, 0);
        furniture.isAssignedTo = true;
        furniture.Render();
        Frames(2, 0.05f);
        return furniture;
    }

    /// <summary>A pointer click (down, up, click) on the active object at that path, then a moment for it to take effect.</summary>
    protected static void Click(string path, int frames = 20)
    {
        GameObject target = GameObject.Find(path);
        Assert.True(target != null, "no active object at " + path);
        Click(target, frames);
    }

    protected static void Click(GameObject target, int frames = 20)
    {
        var pointer = new PointerEventData(EventSystem.current);
        ExecuteEvents.Execute(target, pointer, ExecuteEvents.pointerDownHandler);
        ExecuteEvents.Execute(target, pointer, ExecuteEvents.pointerUpHandler);
        ExecuteEvents.Execute(target, pointer, ExecuteEvents.pointerClickHandler);
        Frames(frames, 0.05f);
    }

    /// <summary>At an Oobnet terminal, the Oobnet in that state, its home page opened with the context button and its
    /// button to that page clicked.</summary>
    protected static void OnTheOobnets(EventChain_Oobnet.EventState state, string page)
    {
        QuestManager.I().oobnet_state = state;
        Ahead<Oobnet_Interactor>(t => t.oobnetSignal = t.gameObject.AddComponent<OobnetSignal>());
        Press("Context1");
        Frames(20, 0.05f);
        Click("UIManager/UI/UI_OobnetHome/buttons/" + page, 60);
    }

    /// <summary>The journal's ooblets page, opened with its own key and tab, the first of the ooblets following chosen.</summary>
    protected static void ToTheJournalsFirstFollower()
    {
        Press("Grumboire");
        Click("UIManager/UI/UI_GrumboireModal/tabs/ooblets");
        Click(UI_GrumboireNewOoblets.instance.oobletList.followingList.list.uiList.items[0].transform.Find("btn").gameObject);
    }

    /// <summary>The journal's accessory slots of that ooblet, following the player, opened with the journal's own buttons.</summary>
    protected static Accessories_Worn ToItsAccessories(OobletStats ooblet)
    {
        ooblet.status = OobletStats.Status.following;
        OobletManager.I().playerOoblets.Add(new PlayerOoblet { stats = ooblet });
        ToTheJournalsFirstFollower();
        Click("UIManager/UI/UI_GrumboireNewOoblets/info/menu/accessories");
        return UI_GrumboireNewOoblets.instance.oobletInfo.accessories;
    }

    /// <summary>A pad plugged in and a button on it pressed, and the controls switched to the controller.</summary>
    protected static void PickUpAPad()
    {
        Rewired.Player input = Rewired.ReInput.players.GetPlayer(0);
        Rewired.Joystick pad = Rewired.ReInput.controllers.AddJoystick("Pad");
        input.SetButton("QuestToggle", true, pad);
        Frames(1, 0.05f);
        input.SetButton("QuestToggle", false, pad);
        MetaManager.I().SetControlSchemeTo(DeveloperSettings.ControlScheme.controller);
    }

    /// <summary>A Rewired action held for one frame.</summary>
    protected static void Press(string action)
    {
        Rewired.Player player = Rewired.ReInput.players.GetPlayer(0);
        player.SetButton(action, true);
        EngineLoop.Step(0.05f);
        player.SetButton(action, false);
        EngineLoop.Step(0.05f);
    }

    /// <summary>One of the project's items, by its asset name.</summary>
    protected static CollectableItem Item(string name)
    {
        return FullItemLibrary.Get().GetItem(name);
    }

    protected static T Opened<T>() where T : UI_Panel
    {
        return UIManager.I().GetOpenPanel<T>();
    }
}
