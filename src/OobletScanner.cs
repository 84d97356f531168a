/*
 * Runs a research scan at this station. An interaction either offers to start the scanner town
 * project or, once that project is active, walks the rugnolia NPC over and plays her work
 * dialogue. It then scans the first ooblet not yet researched. WhatOobletAreWeAboutToResearch
 * fills three static fields (the ooblet, its money reward and its figurine reward), and
 * GetRugnoliaOverHere hands those rewards out after Scan_Routine has shown the ooblet for four
 * seconds and recorded it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static Utilities.Tween;

public class OobletScanner : MonoBehaviour, IInteractable
{
    public Transform dialogueHook;
    public Transform oobletHook;
    private Transform _transform;

    public static OobletStats toResearch;
    public static Reward reward;
    public static Reward figurineReward;
    public CameraSetting cameraSetting;
    public ParticleSystem woosh;

    void Awake()
    {
        _transform = transform;
    }

    public void DetermineAction(PlayerInteraction i)
    {
        if (i.btnPress == 0)
            i.completeAction += Scan;
    }

    public bool CanBeInteractedWith()
    {
        return true;
    }

    /// <summary>
    /// Precondition: an unresearched ooblet must exist, because its rarity is read with no null
    /// check. GetRugnoliaOverHere tests for one just before calling this.
    /// </summary>
    public static void WhatOobletAreWeAboutToResearch()
    {
        toResearch = WorldManager.ResearchOoblet.GetNonResearchedOoblet();

        // The money comes from the rarity used as an index, so rarity must cast to 0, 1 or 2. For
        // example, a rarity of 1 pays 100.
        int moneyFromRarity = new int[3] { 50, 100, 300 }[(int)toResearch.rarity];

        reward = new Reward();
        reward.rewardType = Reward.RewardType.money;
        reward.quantity = moneyFromRarity;

        figurineReward = new Reward();
        figurineReward.rewardType = Reward.RewardType.item;
        figurineReward.quantity = 1;

        FigurineItem fig = FigurineLibrary.Get().GetFig(toResearch.oobletType.species, toResearch.rarity);
        figurineReward.item = fig;
        // When there is no figurine for this species and rarity, figurineReward is set to null, so
        // the rewards panel later lists money alone.
        if (fig == null)
            figurineReward = null;
    }

    public string[] FetchHeaders() { return new string[] { }; }

    public TownProjects.TownProjectStatus ScannerProjectStatus()
    {
        return TownProjectState.Get(TownProjects.TownProjectTag.scanner).Status;
    }

    public void Scan(PlayerInteraction i)
    {
        // A status of available opens the project prompt, and any status ordered at or past active
        // runs the scan. Any other status does nothing.
        if (ScannerProjectStatus() == TownProjects.TownProjectStatus.available)
        {
            ManagerSingleton<UIManager>.I().GetPanel<UI_TinstleTaskInitiate>().Init(TownProjects.TownProjectTag.scanner, _transform);
            // BeginScanTP runs when the prompt raises its action and only starts the project; the
            // scan waits for a later interaction.
            UI_TinstleTaskInitiate.instance.action += BeginScanTP;
        }
        else if (ScannerProjectStatus() >= TownProjects.TownProjectStatus.active)
            Scan();
    }

    public void BeginScanTP()
    {
        TownProjectState.Get(TownProjects.TownProjectTag.scanner).Begin();
    }

    public void Scan()
    {
        NPCController rugnolia = NPCController.Get(NPCName.rugnolia);
        if (rugnolia != null) StartCoroutine(GetRugnoliaOverHere());
        else
        {
            string rugName = StaticNPCData.Get(NPCName.rugnolia).npcName_obj;        
            ManagerSingleton<UIManager>.I().GetPanel<UI_InfoDialog>().ShowText(
                    "I'm not around right now, come back later - npc".Replace("npc", rugName),
                    true);
        }
    }

    public IEnumerator GetRugnoliaOverHere()
    {
        ServiceSingleton<GameManager>.I().TransitionState(GameManager.GameState.cutscene);

        NPCController npc = NPCController.Get(NPCName.rugnolia);
        NPCStatus.Get(NPCName.rugnolia).standPoint = null;
        npc.WalkToHere(dialogueHook);

        // The timeout is made just before the wait, so the 6-second limit counts from the start of
        // her walk, and the scene goes on even if she hasn't arrived.
        OobletManager.Timeout tm = new OobletManager.Timeout();
        while (!npc.ReachedTarget() && !tm.TimedOut(6f)) yield return null;

        // She is attached to the hook's interaction point and her work dialogue is queued before
        // the cutscene dialogue begins; the loop below waits until it ends.
        NPCMovementManager.HookUsingJustInteractionHook(dialogueHook.GetComponent<InteractionHook>(), NPCName.rugnolia);
        DialogueHandler.HijackTalkyOrder(StaticNPCData.Get(NPCName.rugnolia).workDialogue);
        DialogueHandler.I().BeginCutsceneDialogue(NPCName.rugnolia);
        while (DialogueHandler.I().InDialogue) yield return null;

        // Her work talk done, she scans the first follower not researched yet and pays for it.
        if (WorldManager.ResearchOoblet.GetNonResearchedOoblet() == null) yield break;
        WhatOobletAreWeAboutToResearch();
        ServiceSingleton<GameManager>.I().TransitionState(GameManager.GameState.cutscene);
        yield return Scan_Routine();
        // After the scan the camera and game state are restored before the reward panel opens,
        // listing money first and the figurine second when there is one.
        CameraLerp.InstantDefault();
        ServiceSingleton<GameManager>.I().GoToNormalState();
        ManagerSingleton<UIManager>.I().GetPanel<UI_JunkGet_Simple>().Go(figurineReward == null ? new Reward[] { reward } : new Reward[] { reward, figurineReward }, NPCName.rugnolia);
    }

    public IEnumerator Scan_Routine()
    {
        CameraLerp.InstantSwitch(oobletHook, cameraSetting);

        OobletStats oob = WorldManager.ResearchOoblet.GetNonResearchedOoblet();

        OobletController oobController = oob.OC();
        Vector3 origPos = oobController.transform.position;
        // Following and navigation are turned off so the code can place the ooblet at the hook.
        // Both are turned back on after the wait, once origPos is restored.
        oobController.GetComponent<FollowBaby>().doFollow = false;
        oobController.DisableForBeingMovedInCode();

        oobController.transform.position = oobletHook.position;
        oobController.transform.rotation = oobletHook.rotation;

        Player.instance.Teleport(_transform.Find("playerHook"));

        woosh.Play();
        oobController.PlayStarjump();
        ServiceSingleton<AudioManager>.I().PlaySequence3D(AudioLibrary.Get().scanner, oobletHook.position);
        yield return new WaitForSeconds(4f);

        oobController.transform.position = origPos;

        oobController.ResumeNavMeshAgentControl();
        oobController.GetComponent<FollowBaby>().doFollow = true;
        // The research entry is written only after the four-second show, then the statistic is
        // logged and a three-second alert names the ooblet.
        ResearchThisOoblet(oob);
        ManagerSingleton<Stats.Statistics>.I().LogAction(Stats.ActionType.scanOoblet);

        string message = TextObject.Create("UI_misc/scanComplete", "{0} scan complete").ToString(oob.oobletType.visualName_obj);
        ManagerSingleton<UIManager>.I().GetPanel<UI_BetterLittleAlert>().Go(message, duration: 3, soundFromLibrary: AudioLibrary.Get().scanComplete);
    }
    void ResearchThisOoblet(OobletStats oob)
    {
        // The list is created on first use, and each scan adds one species and rarity entry with
        // no check for duplicates.
        if (ManagerSingleton<WorldManager>.I().rugnoliasResearch == null)
            ManagerSingleton<WorldManager>.I().rugnoliasResearch = new List<WorldManager.ResearchOoblet>();

        WorldManager.ResearchOoblet researchObject = new WorldManager.ResearchOoblet();
        researchObject.species = oob.oobletType.species;
        researchObject.rarity = oob.rarity;
        ManagerSingleton<WorldManager>.I().rugnoliasResearch.Add(researchObject);
    }
}
