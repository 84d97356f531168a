/*
 * Covers panels that the game opens itself during play. Each test brings play to a scene or
 * event-chain step, places the opener ahead of the player with Ahead or builds it as a scene
 * would, uses it with Use, and checks the opened panel through Opened. IntoTheServersBattle and
 * Arena are the shared set-up for the dance-battle tests. SceneBoat is hooked onto the first scene
 * load of a new game.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Panels and routines that the game opens by their own openers: world objects the player uses, a scene's
/// load, an event chain's step, a view's button.</summary>
public class PanelOpenersTests : GameTest
{
    /// <summary>
    /// The spawned player's transform; Ahead and several tests place things relative to it.
    /// </summary>
    static Transform Me => Player.instance.transform;

    /// <summary>A world object as its scene holds it, right ahead of the player.</summary>
    internal static T Ahead<T>(string name, System.Action<T> set = null) where T : Component
    {
        // Adding T and Interactable in the constructor runs their Awake before set, so set edits
        // fields only ahead of Start. The two frames let Start run and let the player notice the
        // object 1.5 units in front.
        var go = new GameObject(name, typeof(T), typeof(Interactable));
        go.transform.position = Me.position + Me.forward * 1.5f;
        set?.Invoke(go.GetComponent<T>());
        Frames(2, 0.05f);
        return go.GetComponent<T>();
    }

    /// <summary>In Badgetown, in play, the player's club chosen on an earlier visit.</summary>
    static void InTown()
    {
        InPlay();
        // Marking the Cola_A chain done first keeps the club chooser of a first visit from
        // opening.
        EventChain_Cola_A.SetES(EventChain_Cola_A.EventState.done);
        GoTo(SceneTag.newBadgetown_whitebox);
        Playing();
    }

    static void Use(int frames = 10)
    {
        // Context1 is the use input; the frames at 0.05 seconds, 10 by default, give the opened
        // panel time to appear.
        Press("Context1");
        Frames(frames, 0.05f);
    }

    static DiscoLightSystem Arena()
    {
        var go = new GameObject("arena");
        // The arena stays inactive while its fields are set, so DiscoLightSystem's Awake and
        // OnEnable run only once it is activated with everything in place.
        go.SetActive(false);
        var d = go.AddComponent<DiscoLightSystem>();
        var src = new GameObject("light", typeof(Light));
        src.transform.SetParent(go.transform, false);
        var cone = new GameObject("cone", typeof(MeshRenderer));
        cone.transform.SetParent(src.transform, false);
        cone.GetComponent<MeshRenderer>().sharedMaterial = Blank<Material>("cone");
        (d.srcLight, d.discoDown, d.radius, d.colors, d.angleR) = (src, go.transform, 8f, new[] { Color.red }, new NumberLibrary.MinMax(0, 1));
        // The light source carries a cone child with its own material. The system gets radius 8, a
        // single red colour, an angle range of 0 to 1 and two states with equal lerp speeds.
        d.states = new[] { new DiscoLightSystem.State { movementLerpSpeed = 5, fadeLerpSpeed = 5 }, new DiscoLightSystem.State { movementLerpSpeed = 5, fadeLerpSpeed = 5 } };
        go.SetActive(true);
        return d;
    }

    /// <summary>At the security server, with a bee following, into the battle that it leads to.</summary>
    internal static DiscoLightSystem IntoTheServersBattle(out OobletStats bee)
    {
        InPlay();
        Playing();
        // Creates the event chains whose BungleHQ step the win test reads.
        GameManager.I().CreateEventChains();
        bee = OobletManager.I().RandomFollowBaby(true, OobletSpecies.bee, default, 5);
        new GameObject("previewSpawn").transform.position = Me.position + Vector3.forward * 6f;
        DiscoLightSystem arena = Arena();
        Ahead<SecurityServerTerminal>("server");
        // Sixty frames at 0.05 seconds give the battle planner three seconds to open.
        Use(60);
        Assert.NotNull(Opened<UI_BattlePlanner>());
        Click("UIManager/UI/UI_BattlePlanner/confirm");
        return arena;
    }

    [Fact]
    public void TheSecurityServer_LeadsIntoADanceBattle_TheHandFanned_TheLightsOnTheDancers_TurnByTurn()
    {
        DiscoLightSystem arena = IntoTheServersBattle(out OobletStats bee);
        Assert.Equal(BattleHandler.BattleState.playerChooseMove, BattleHandler.I().battleState_new);
        var cards = Opened<UI_BattleShowHand>().cards.Select(c => (RectTransform)c.transform).ToArray();
        // The two-card hand is fanned 80 units either side of centre and tilted 6 degrees each
        // way, where 354 is minus 6.
        Assert.Equal((-80f, 80f), (cards[0].anchoredPosition.x, cards[1].anchoredPosition.x));
        Assert.Equal((6f, 354f), (Mathf.Round(cards[0].localEulerAngles.z), Mathf.Round(cards[1].localEulerAngles.z)));
        // Exactly one disco light must be focused, and it must be on the bee's body.
        Assert.Same(bee.OC().transform, arena.discoLights.Single(l => l.focusedOn != null).focusedOn);

        Click(Opened<UI_BattleShowHand>().cards[0].root.Find("cardButton").gameObject);
        Press("EndTurn");
        // One card and the end of the turn leave both sides at 3 points with 3 beats left.
        Assert.Equal((3, 3, 3), (BattleHandler.I().playerPoints, BattleHandler.I().opponentPoints, BattleHandler.I().beatsLeft));
        // Lowering the target to 6 lets the next card settle the battle in the player's favour.
        BattleHandler.I().pointsToWin = 6;
        Click(Opened<UI_BattleShowHand>().cards[0].root.Find("cardButton").gameObject, 40);
        Assert.Equal((EventChain_BungleHQ.EventState.serverDone, "> SERVER DOWN\n"), (EventChain_BungleHQ.GetES(), UI_SecurityServer.instance.winText.GetComponentInChildren<TMPro.TMP_Text>().text));
        // Winning closes the server panel, unfocuses every light and closes the hand.
        Assert.True(UI_SecurityServer.instance.closing && arena.discoLights.All(l => l.focusedOn == null));
        Assert.Null(Opened<UI_BattleShowHand>());
    }

    [Fact]
    public void FleeingTheDanceBattle_LosesIt()
    {
        IntoTheServersBattle(out _);
        Press("FleeBattle");
        Frames(40, 0.05f);
        // Fleeing ends the battle as a loss and leaves the BungleHQ chain short of serverDone.
        Assert.Equal(BattleHandler.BattleState.notInBattle, BattleHandler.I().battleState_new);
        Assert.True(UI_SecurityServer.instance.loseText.activeSelf);
        Assert.Null(Opened<UI_BattleShowHand>());
        Assert.NotEqual(EventChain_BungleHQ.EventState.serverDone, EventChain_BungleHQ.GetES());
    }

    [Fact]
    public void TheWildlandsDepositSpot_OpensTheWildlandsPanel_OnItsChallenge()
    {
        InPlay();
        GoTo(SceneTag.badgetownWilds);
        Playing();
        // Get(true) returns the challenge the panel is expected to show, and opening the panel
        // marks it seen.
        WildlandsChallenge challenge = WildlandsChallenge.Get(true);
        Ahead<OobletDepositInteractor>("deposit");
        Use();
        var wilds = Opened<UI_Wildlands>();
        Assert.Equal((challenge.Header(), "Level 1", "0/100"), (wilds.challengeHeader.text, wilds.curLevel.text, wilds.points.text));
        Assert.True(challenge.seen);
    }

    [Fact]
    public void TheConeBeforeAClosedArea_TellsWhenItOpens()
    {
        InPlay();
        GoTo(SceneTag.badgetownWilds);
        Playing();
        Ahead<TrafficCone>("cone", c => c.area = "mine");
        Use();
        var info = Opened<UI_WildlandsInfo>();
        // The cone's area key "mine" picks the closed area's name and its opening level.
        Assert.Equal(("Nurnycrop Crag", "This part of the Wildlands opens at Wildlands level 10."), (info.header.text, info.desc.text));
    }

    [Fact]
    public void InTown_TheWildlandsSignStands_AndReads()
    {
        InTown();
        ReadableSign sign = Object.FindObjectOfType<ReadableSign>();
        // Identity rotation faces +z, so standing 1.5 units behind the sign faces it.
        Player.instance.Teleport(sign.transform.position + Vector3.back * 1.5f, Quaternion.identity);
        Frames(2, 0.05f);
        // Forty frames give the sign's text time to scroll in full.
        Use(40);
        Assert.Equal("This way to the Wildlands!", UI_InfoDialog.instance.scrollingText.GetComponent<TMPro.TMP_Text>().text);
        GoTo(SceneTag.playerFarm);
        // The sign belongs to town, so the farm has none.
        Assert.Null(Object.FindObjectOfType<ReadableSign>());
    }

    [Fact]
    public void TheTownMapBoard_OpensTheMap_WithTheTownsfolkOnIt()
    {
        InTown();
        // The two corner markers frame a 100 by 100 area. Polt, last in the list, must sit at
        // (250, -200) on the map.
        new GameObject("badgetown_topLeft").transform.position = new Vector3(-50, 0, -50);
        new GameObject("badgetown_bottomRight").transform.position = new Vector3(50, 0, 50);
        Ahead<TownMapBoard>("map board");
        Use();
        var polt = (RectTransform)Opened<UI_TownMap>().npcsList.uiList.items.Last().transform;
        Assert.Equal(("Polt", new Vector2(250, -200)), (polt.GetComponentInChildren<TMPro.TMP_Text>().text, polt.anchoredPosition));
    }

    /// <summary>The intro's boat, as the first scene of a new game holds it.</summary>
    static NewBoatCutscene SceneBoat()
    {
        // Builds the same rig as NewBoatCutsceneTests, but leaves the island at the origin.
        new GameObject("light", typeof(LightingSystem));
        new GameObject("boatcutsceneDisableMe");
        var ride = new GameObject("ride").AddComponent<NewBoatCutscene>();
        ride.boat = new GameObject("boat").transform;
        new GameObject("engine", typeof(AudioSource)).transform.SetParent(ride.boat, false);
        ride.playerHook = new GameObject("seat").transform;
        ride.playerHook.SetParent(ride.boat, false);
        ride.captainHook = new GameObject("helm", typeof(InteractionHook)).transform;
        ride.captainHook.SetParent(ride.boat, false);
        ride.jumptohere = new GameObject("island").transform;
        ride.disableTheseAtEnd = new GameObject[0];
        return ride;
    }

    [Fact]
    public void ANewGame_ArrivesOnTheBoatOfItsFirstScene_ThenPlayBegins()
    {
        BehindTheCheck();
        ToTheMenu();
        NewBoatCutscene boat = null;
        // Builds the boat when playerFarm loads, so it is in place when the new game starts the
        // ride.
        System.Action<UnityEngine.SceneManagement.Scene, UnityEngine.SceneManagement.LoadSceneMode> scene = (s, m) => { if (s.name == "playerFarm") boat = SceneBoat(); };
        UnityEngine.SceneManagement.SceneManager.sceneLoaded += scene;
        // The handler is removed in finally so later scene loads build no more boats, even when
        // NewGame throws.
        try { NewGame("Bo"); }
        finally { UnityEngine.SceneManagement.SceneManager.sceneLoaded -= scene; }
        Assert.Equal(("Not far now!", GameManager.GameState.cutscene), (UI_BoatCutscene.instance.caption.text, GameManager.I().currentState));
        Assert.Same(boat.playerHook, Me.parent);
        Assert.NotNull(Opened<UI_AnimatedLogo>());

        // Thirty one-second frames carry the ride to its end. After that the boat is destroyed,
        // the player is unseated, the fade is cleared and the logo is closed.
        Frames(30, 1f);
        Assert.True(boat == null && Me.parent == null);
        Assert.Equal((GameManager.GameState.normal, 0f), (GameManager.I().currentState, FadeInFadeOut.I().value));
        Assert.Null(Opened<UI_AnimatedLogo>());
    }

    [Fact]
    public void OnTheFirstVisitToTown_TheClubsArePitched_AndOneIsJoined()
    {
        InPlay();
        GameManager.I().CreateEventChains();
        GoTo(SceneTag.newBadgetown_whitebox);
        // Without the Cola_A chain done, the first town visit opens the club chooser at its
        // choosing step.
        var chooser = Opened<UI_ClubhouseChooser2>();
        Assert.Equal(EventChain_Cola_A.EventState.choosingClubhouse, EventChain_Cola_A.GetES());
        // The first page is skipped, and each remaining page names its starter ooblet through its
        // model's name.
        var starters = chooser.clubhouseDeets.uiList.items.Skip(1).Select(page => page.transform.Find("oobletHook").GetChild(0).name);
        Assert.Equal(new[] { "UIOoblet_mossbun", "UIOoblet_bee", "UIOoblet_chickadingding", "UIOoblet_clickmoth" }, starters);

        Click("UIManager/UI/UI_ClubhouseChooser2/previous");
        // Going one step back from where the chooser opens, then joining and confirming, is
        // expected to choose mossprouts.
        Click("UIManager/UI/UI_ClubhouseChooser2/join");
        UI_ConfirmationDialog.instance.Yes();
        Frames(20, 0.05f);
        Assert.Equal((Clubhouse.mossprouts, EventChain_Cola_A.EventState.choseClubhouse), (WorldManager.I().playerClubhouse, EventChain_Cola_A.GetES()));
        GoTo(SceneTag.playerFarm);
        // Coming back after a choice opens no chooser.
        GoTo(SceneTag.newBadgetown_whitebox);
        Assert.Null(Opened<UI_ClubhouseChooser2>());
    }

    [Fact]
    public void TheArcadeCabinet_PlaysItsMinigame_ForATicket()
    {
        InPlay();
        GoTo(SceneTag.portForward);
        Playing();
        InventoryManager.PlayerInv().Add(ItemLibrary.Get().arcadeTicket, 1, false);
        Ahead<ArcadeCabinet>("cabinet", c => c.minigame = Resources.Load<GameObject>("Prefabs/ArcadeBittleBurrow"));
        Use();
        Assert.NotNull(Opened<Minigames.ArcadeBittleBurrow.UI_ArcadeBittleBurrow_Cabinet>());
        Click("UIManager/UI/UI_ArcadeBittleBurrow_StartScreen/start");
        var game = Minigames.ArcadeBittleBurrow.ArcadeBittleBurrowManager.instance;
        // Starting the game spends the one ticket.
        Assert.True(game.IsPlaying && InventoryManager.PlayerInv().NumberOfThisItem(ItemLibrary.Get().arcadeTicket) == 0);
        Assert.NotNull(Opened<Minigames.ArcadeBittleBurrow.UI_ArcadeBittleBurrow_Game>());
    }

    [Fact]
    public void TheArcadesHighScoreBoard_ShowsEachGamesBest()
    {
        InPlay();
        GoTo(SceneTag.portForward);
        Playing();
        Minigames.ArcadeMinigamesManager.I().AddHighScore("arcadeBittleBurrow", "Bo", 42, true);
        Ahead<ArcadeHighScoreBoard>("high scores");
        Use();
        var board = Opened<UI_PortforwardHighScoreBoard>();
        // The recorded best is shown coloured, and a game with no score reads null - null.
        Assert.Equal(("<color=#fff0c3>Bo - 42</color>", "null - null"), (board.entry_burrow.text, board.entry_glider.text));
    }

    [Fact]
    public void SigningThePetition_PutsUpANotice_ThatGoesByItself()
    {
        InPlay();
        Playing();
        EventChain_Oobnet.SetES(EventChain_Oobnet.EventState.oobnetEvents);
        Ahead<Oobnet_Interactor>("oobnet terminal", t => t.oobnetSignal = t.gameObject.AddComponent<OobnetSignal>());
        Use();
        Click("UIManager/UI/UI_OobnetHome/buttons/petition");
        var sign = UI_OobnetPetition.instance.interactableButton;
        // The sign button is selected and left for three seconds before the one-frame click.
        UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(sign.gameObject);
        Frames(60, 0.05f);
        Click(sign.gameObject, 1);
        var notice = Opened<UI_Oobnet_SignNotif>();
        Assert.False(notice.closing);
        Frames(45, 0.05f);
        // The notice closes on its own within 45 frames, so it is either gone or closing.
        Assert.True(notice == null || notice.closing);
    }

    [Fact]
    public void OnTippyTop_TheFrostCreepsOverTheScreen_UntilThePlayerLeaves()
    {
        InPlay();
        GameManager.I().CreateEventChains();
        GoTo(SceneTag.tippytop);
        var frost = Opened<UI_TippyTop>().imgScreenFrost;
        // Frost is already showing on arrival.
        Assert.True(frost.color.a > 0f);
        GoTo(SceneTag.playerFarm);
        Assert.Null(Opened<UI_TippyTop>());
    }

    [Fact]
    public void AnOobletAtHome_IsAboutTheFarm_AskedToFollow_JoinsThePlayer_AndGoesWhereTheyGo()
    {
        Random.InitState(4); // where the home buddy wanders
        OobletStats mossbun = InPlayWithAFollowingMossbun();
        // Sending the follower home takes it out of the world until the farm is loaded.
        OobletManager.I().OobletGoToHomeLocation(mossbun);
        GoTo(SceneTag.playerHouse);
        Assert.True(mossbun.oobletInWorld == null);
        GoTo(SceneTag.playerFarm);
        Playing();
        Assert.NotNull(mossbun.OC().GetComponent<HomeBuddy>());
        Vector3 buddy = mossbun.oobletInWorld.transform.position;
        Me.position = buddy + (Me.position - buddy).normalized * 1.5f; // the player walks up to it
        Me.LookAt(buddy);
        // Use(0) only presses the input; the loop below then steps up to 100 frames, which is five
        // seconds.
        Use(0);
        for (int i = 0; i < 100 && Opened<UI_HomebuddyDialog>() == null; i++) Frames(1, 0.05f); // till they stand at it
        Assert.Equal(("mossbun", GameManager.GameState.cutscene), (Opened<UI_HomebuddyDialog>().text[0].text, GameManager.I().currentState));
        Click("UIManager/UI/UI_HomebuddyDialog/box/join");
        // Joining makes the ooblet a follower and ends the cutscene state.
        Assert.Equal((OobletStats.Status.following, GameManager.GameState.normal), (mossbun.status, GameManager.I().currentState));
        Assert.NotNull(mossbun.OC().GetComponent<FollowBaby>());
        EventChain_Cola_A.SetES(EventChain_Cola_A.EventState.done);
        // The FollowBaby stays with the ooblet across the move to town.
        GoTo(SceneTag.newBadgetown_whitebox);
        Assert.NotNull(mossbun.OC().GetComponent<FollowBaby>());
    }

    [Fact]
    public void TheMailbox_ReadsTheOldestLetter_ThatLeavesTheBox()
    {
        InPlay();
        Playing();
        var welcome = new SentMail { fromWhom = NPCName.polt, mailTemplate = Resources.Load<SendableMailData>("Mail/WelcomeLetter") };
        // The welcome letter is the oldest, so it is read and removed, leaving the custom one.
        WorldManager.I().mailbox.AddRange(new[] { welcome, new SentMail { template = SentMail.MailMessageTemplate.hanker, customMessage = "Today:" } });
        Ahead<Mailbox>("mailbox");
        Use();
        var page = Opened<UI_MailMessage>().defaultMail;
        Assert.Equal(("From: Polt", 1), (page.Find("fromwhom").GetComponent<TMPro.TMP_Text>().text, WorldManager.I().mailbox.Count));
    }

    [Fact]
    public void WhileABefriendableNPCTalks_TheirFriendshipShows()
    {
        InPlay();
        Playing();
        // Forty friendship points show as a meter at half scale while the cutscene talks.
        NPCStatus.Get(NPCName.melda).friendshipPoints = 40;
        NewCutsceneSystem.StaticGO(Resources.Load<CutsceneTemplate>("Tests/MeldaSaysHello"));
        Frames(4, 0.05f);
        var hud = Opened<UI_FriendshipHUD>();
        Assert.Equal(("Melda", 0.5f), (hud.npcName[0].text, hud.fastMeter.transform.localScale.x));
        Press("Select");
        Frames(10, 0.05f);
        // After Select ends the talk, the HUD is gone or closing.
        Assert.True(hud == null || hud.closing);
    }
}
