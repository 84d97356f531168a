/*
 * Hides an ooblet at a scene spot for find-ooblet quests and wildlands searches, and lets the
 * player collect it. Start spawns it when the quest state or the wildlands spot id points at this
 * spot. Later QuestManager broadcast strings either remove it or spawn it once the spot is off
 * screen. Spawning takes stats from the wildlands hiding ooblet or the NPC's matching species,
 * adds a particle effect, enables the Interactable and overrides the idle animation with a field
 * looked up by name on OobletLibrary. Interacting plays a camera and thought-line cutscene, then
 * hides the ooblet and creates a guest ooblet at the player under its owner's name.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.AI;

public class LocateOoblet : MonoBehaviour, IInteractable{
    [Header("Quest Settings")]
    public QuestData oobletFindQD;
    public StaticNPCData oobletNpcInfo;
    public NPCName npcIBelongTo;
    public bool randomNpcSpot;
    public bool wildlandsSpawnSpot;
    public string spotId;
    [TextArea(2, 3)] public string playerDialogue;
    [Header("Ooblet Animation Settings (Use dropdown below to edit)")]
    public string animationVariable;
    public int animationIndex;
    [Header("Fallback Ooblet")]
    public OobletStats oobStats;
    [Header("Testing")]
    public bool testSpawn;
    GameObject spawnedOob;
    GameObject particleObj;
    public Transform cameraHook;

    /// <summary>
    /// With npcIBelongTo set to nobody, the inspector-assigned data is used; otherwise the data is
    /// looked up by NPC name.
    /// </summary>
    public StaticNPCData getOobletNPCInfo{
        get{
            if (npcIBelongTo == NPCName.nobody)
                return oobletNpcInfo;
            return StaticNPCData.Get(npcIBelongTo);
        }
    }

    /// <summary>
    /// testSpawn stays true while SpawnInteractableOoblet runs, so the spawn clones the fallback
    /// oobStats instead of choosing quest stats; the flag is cleared afterwards.
    /// </summary>
    public void Update() {
        if (testSpawn) {
            RemoveInteractableOoblet();
            SpawnInteractableOoblet();
            testSpawn = false;
        }
    }

    public void Start() {
        // The spot starts non-interactable; only a successful spawn enables the Interactable.
        GetComponent<Interactable>().disabled = true;

        QuestStatus qs = ManagerSingleton<QuestManager>.I().GetQuestByData(oobletFindQD);

        // Wildlands spots ignore quests and spawn only when the current wildlands spot id equals
        // spotId.
        if (wildlandsSpawnSpot) {
            if (ManagerSingleton<QuestManager>.I().wildlandsC != null && ManagerSingleton<QuestManager>.I().wildlandsC.findOobSpawnSpot == spotId)
                SpawnInteractableOoblet();
            return;
        }
        else
            if (qs && !qs.SubQuestIsComplete(0) && ManagerSingleton<QuestManager>.I().quests.Contains(qs)) {
            if (qs.FirstIncompleteSubQuest().randomSpot) {
                // On first use, the NPC's earlier marked spots are cleared and a free spot is
                // picked and stored on the quest status, so every spot in the scene compares
                // against that same stored value.
                if (qs.findOobSpot == "" || qs.findOobSpot == null) {
                    FindOobletLibrary.Get().RemoveAllOwnerMarkedSpots(qs.npc.ToString());
                    qs.findOobSpot = FindOobletLibrary.Get().GetAvailableSpotAndMarkIt(qs.npc.ToString());
                }
                if (qs.findOobSpot == spotId) {
                    SpawnInteractableOoblet();
                    return;
                }
            }
            else {
                SpawnInteractableOoblet();
                return;
            }
        }
    }

    public void OnEnable() {
        ManagerSingleton<QuestManager>.I().broadcastAction += TrySpawnOoblet; ;
    }
    public void OnDisable() {
        // Unsubscribes only when a QuestManager instance exists.
        if (ManagerSingleton<QuestManager>.HasInstance)
            ManagerSingleton<QuestManager>.I().broadcastAction -= TrySpawnOoblet;
    }

    /// <summary>
    /// Wildlands spots react to spotId (spawn) and "remove_" plus spotId (remove). Other spots
    /// spawn on "findOob_" plus the NPC name when randomNpcSpot is off, or on "findOob_" plus
    /// spotId. An ooblet that is already spawned blocks a second spawn.
    /// </summary>
    void TrySpawnOoblet(string str) {
        if (wildlandsSpawnSpot) {
            if (str == spotId) {
                if (spawnedOob != null)
                    return;
                StartCoroutine(SpawnOobletOnceOffscreen());
            }
            else if (str == "remove_" + spotId)
                if (spawnedOob != null)
                    RemoveInteractableOoblet();

            return;
        }
        if (str == "findOob_" + getOobletNPCInfo.npc.ToString() && !randomNpcSpot) {
            if (spawnedOob != null)
                return;
            StartCoroutine(SpawnOobletOnceOffscreen());
        }
        else if (str == "findOob_" + spotId) {
            if (spawnedOob != null)
                return;
            StartCoroutine(SpawnOobletOnceOffscreen());
        }
    }


    /// <summary>
    /// Checks once per frame and spawns only when the spot is no longer on screen.
    /// </summary>
    IEnumerator SpawnOobletOnceOffscreen() {
        while (HelperMonkey.PositionIsOnScreen(transform.position))
            yield return null;
        SpawnInteractableOoblet();
    }

    void SpawnInteractableOoblet() {
        if (ManagerSingleton<OobletManager>.I().guestOobOwners.Contains("wildlands") && wildlandsSpawnSpot)
            return; //Don't spawn if the wildlands guest ooblet is out
        if (!testSpawn) {
            if (wildlandsSpawnSpot) {
                oobStats = ManagerSingleton<OobletManager>.I().hidingWildlandsOoblet;
            }
            else
                if (getOobletNPCInfo) {
                SubQuest foundQuest = null;
                // If several sub-quests are findOoblet, the last one found is used.
                for (int i = 0; i < oobletFindQD.subQuests.Length; i++)
                    if (oobletFindQD.subQuests[i].type == SubQuest.SubQuestType.findOoblet)
                        foundQuest = oobletFindQD.subQuests[i];

                if (foundQuest == null) {
                    Debug.Log("QuestData doesn't have a findOob subquest for " + gameObject.name);
                    return;
                }

                // Random-spot quests use the species stored on the quest status; fixed spots use
                // the sub-quest's oobletTag.
                OobletSpecies spawnThis = foundQuest.randomSpot ? ManagerSingleton<QuestManager>.I().GetQuestByData(oobletFindQD).findOobSpecies : foundQuest.oobletTag;

                //make sure ooblet whose spawning exists
                int index = -1;
                for (int i = 0; i < getOobletNPCInfo.ooblets.Length; i++)
                    if (getOobletNPCInfo.ooblets[i].species == spawnThis) {
                        index = i;
                        break;
                    }

                if (index == -1) {
                    Debug.LogError("NPC " + getOobletNPCInfo.npc.ToString() + " doesn't have ooblet type " + foundQuest.oobletTag.ToString() + " to hide!");
                    return;
                }

                oobStats = getOobletNPCInfo.ooblets[index].GetStats();
            }
        }
        else if (oobStats != null)
            oobStats = oobStats.Clone();

        if (oobStats == null) {
            Debug.LogError("Ooblet stats not set on " + gameObject.name + "!");
            return;
        }

        spawnedOob = oobStats.oobletType.SpawnOoblet(oobStats, transform.position, transform.rotation);
        spawnedOob.transform.SetParent(transform);
        particleObj = Instantiate(GraphicsLibrary.Get().findOob, transform.position, Quaternion.identity);
        particleObj.transform.SetParent(transform);
        // The NavMeshAgent is removed and the ooblet is parented to this spot, so it is not driven
        // around the navmesh.
        Destroy(spawnedOob.GetComponent<NavMeshAgent>());
        GetComponent<Interactable>().disabled = false;

        bool assigned = false;
        OobletLibrary lib = OobletLibrary.Get();
        // The default is the first standard idle. The loop looks for a public field of
        // OobletLibrary named animationVariable that holds either one OobletAnimationGroup or an
        // array indexed by animationIndex.
        OobletAnimationGroup animationGroup = lib.standardIdles[0];
        System.Reflection.FieldInfo[] fi = lib.GetType().GetFields();
        foreach (System.Reflection.FieldInfo f in fi) {
            if (f.Name == animationVariable) {
                if (f.FieldType == new OobletAnimationGroup().GetType()) {
                    animationGroup = (OobletAnimationGroup)f.GetValue(lib);
                    assigned = true;
                    break;
                }
                else if (f.FieldType == new OobletAnimationGroup[0].GetType()) {
                    animationGroup = ((OobletAnimationGroup[])f.GetValue(lib))[animationIndex];
                    assigned = true;
                    break;
                }
            }
        }
        // When no field matches, the error is logged and the default idle is still applied below.
        if (!assigned)
            Debug.LogError("Invalid animation given to hidden ooblet " + gameObject.name + ", try reselecting an animation from the dropdown!");
        spawnedOob.GetComponent<OobletController>().OverrideIdle(animationGroup, 2.0f);
    }

    void RemoveInteractableOoblet() {
        // Only an active spawned ooblet is poofed and cleared; the spot is released from
        // usedFindSpots in either case.
        if (spawnedOob && spawnedOob.activeSelf) {
            spawnedOob.GetComponent<OobletController>().PoofDestroy();
            spawnedOob = null;
            Destroy(particleObj);
            GetComponent<Interactable>().disabled = true;
        }
        ManagerSingleton<QuestManager>.I().usedFindSpots.Remove(spotId);
    }

    public void DetermineAction(PlayerInteraction i) {
        // Only button 0 queues FindOoblet as the completion action.
        if (i.btnPress == 0)
            i.completeAction += FindOoblet;
    }


    public void FindOoblet(PlayerInteraction i) {
        // Pickup is ignored while dialogue runs or an info dialog is open.
        if (ServiceSingleton<GameManager>.I().currentState == GameManager.GameState.dialogue)
            return;
        if (UI_InfoDialog.instance != null)
            return;
        StartCoroutine(FindOobletCutscene());
        ManagerSingleton<QuestManager>.I().usedFindSpots.Remove(spotId);
    }

    IEnumerator FindOobletCutscene() {
        // Interaction is disabled first so the ooblet cannot be picked again during the cutscene.
        GetComponent<Interactable>().disabled = true;
        CameraLerp.instance.ChangeTarget(cameraHook);
        CameraLerp.instance.SwitchState("readingASign");
        CameraLerp.instance.Zoom(-1f, true);
        CameraLerp.instance.InstantSnapToState();
        CameraLerp.instance.Zoom(1f, true);
        ServiceSingleton<GameManager>.I().TransitionState(GameManager.GameState.cutscene, 0.0f);
        // Placeholders [oobletName], [nickname] and [npcName] are filled in; the NPC name comes
        // from looking the NPC up again by its npc value.
        string text = playerDialogue.Replace("[oobletName]", oobStats.oobletType.visualName);
        text = text.Replace("[nickname]", oobStats.NickName);
        if (getOobletNPCInfo != null)
            text = text.Replace("[npcName]", StaticNPCData.Get(getOobletNPCInfo.npc).visualName);

        DialogueHandler.I().JustSpeak_String(NPCName.playersOwnThoughts, text, DialogueHandler.ZoomType.none, DialogueHandler.TravelMode.playerStay);
        // Waits one frame at a time for as long as the game state stays dialogue.
        while (ServiceSingleton<GameManager>.I().currentState == GameManager.GameState.dialogue)
            yield return null;

        //ooblet setup
        spawnedOob.SetActive(false);
        // The found ooblet is deactivated rather than poofed. The guest copy at the player is
        // owned by the NPC's name, or by "wildlands", which is what the guestOobOwners check
        // checks to block wildlands respawns while that guest is out.
        spawnedOob = null;
        Destroy(particleObj);
        if (!wildlandsSpawnSpot)
            ManagerSingleton<OobletManager>.I().InstanceGuestOobletAtPlayer(oobStats, getOobletNPCInfo.npc.ToString());
        else
            ManagerSingleton<OobletManager>.I().InstanceGuestOobletAtPlayer(oobStats, "wildlands");
    }

    /// <summary>
    /// Always reports true; whether the spot can be used is controlled by the Interactable
    /// component's disabled flag.
    /// </summary>
    public bool CanBeInteractedWith() {
        return true;
    }
    public string[] FetchHeaders() {
        return new string[] { };
    }
}
