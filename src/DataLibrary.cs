/*
 * Acts as the central asset that holds references to the other libraries, many prefabs, layer
 * masks, event templates, schedules and tuning values. Get reaches the instance through the
 * DataManager service. Its methods give small lookups over that data: whether a scene is in
 * Badgetown, a farm building by name, and the lighting preset for a weather and scene tag. The
 * static avoidance methods map each kind of character to a band of NavMeshAgent priorities so that
 * cutscene actors, the player, NPCs and ooblets yield to each other in a fixed order.
 */
using System;
using TinyJson;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Assertions.Must;
using UnityEngine.Profiling;
using UnityEngine.Rendering;
using LaundryBear;
using LaundryBear.FairGates;
using LaundryBear.FileManagement;
using LaundryBear.Jobs;
using Prime31.ZestKit;
using Steamworks;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Prime31;
using Subtegral.DialogueSystem.DataContainers;
using TitanShift;
using Random = UnityEngine.Random;
using Array = System.Array;
using HedgeEyes;
using LaundryBear.Platform;
using Kwek;
using LaundryBear.Store;
using TMPro;
using Unity.Collections.LowLevel.Unsafe;
using Badges;
using Bindings.Types;
using Carrot;

public class DataLibrary : ScriptableObject
{
	/// <summary>
	/// Returns null whenever QuestLibrary.servicesAndGameRunning is false. Callers that dereference
	/// the result, such as DeveloperSettings.Get, need services and the game running.
	/// </summary>
	public static DataLibrary Get ()
    {
		if (!QuestLibrary.servicesAndGameRunning)
			return null;
	    return ServiceSingleton<DataManager>.I().DataLibrary;
    }
    
	public StartingScenario cola;
	public UnityEngine.Object[] debugScenarios;
	public Color[] debugScenarioColors;
    public DiscoveryLibrary[] discoveryLibraries;
    public ControlsLibrary controlsLibrary;
    public InputSpritesLibrary inputSpritesLibrary;
    public Badges.BadgeLibrary badgeLibrary;
    public TextLibrary textLibrary;
    public TutorialTextLibrary tutorialTextLibrary;
    public PlayerBuildingLibrary playerBuildingLibrary;
    public BattleLibrary battleLibrary;
    public EventLibrary eventLibrary;
    public GraphicsLibrary graphicsLibrary;
    public SceneDataLibrary sceneData;
    public OobletLibrary oobletLibrary;
    public PlayerAnimationLibrary playerAnimationLibrary;
    public FarmingLibrary farmingLibrary;
    public UnlockLibrary unlockLibrary;
    public JobLibrary jobLibrary;
    public NPCLibrary npcLibrary;
    public FindOobletLibrary findOobletLibrary;
    /// <summary>
    /// Unity does not save this field with the asset, so it holds a value only after something
    /// assigns it at runtime.
    /// </summary>
    [System.NonSerialized] public DeveloperSettings devSettings;
    public PhysicMaterial bounceyMaterial;
    public QuestLibrary questLibrary;
    public DaySchedule introLighting;
    public WorldLibrary worldLibrary;
    public PlayerShopLibrary playerShopLibrary;
    public NumberLibrary numberlibrary;
    public ItemCostLibrary itemCostLibrary;
    public CutsceneLibrary cutsceneLibrary;
    public CameraLibrary cameraLibrary;
    public DaySchedule[] dayPresets;
    public PlayerShopManager.ShopEventDay[] shopEventPresets;
    public PlayerShopManager.ShopEventDay[] shopEventPackI;
    public PlayerShopManager.ShopEventDay[] shopEventPackII;
    public PlayerShopManager.ShopEventDay[] shopEventPackIII;
    public GameObject battleTrigger;
    public GameObject battleWinConfetti;
    public GameObject battleWinConfettiLoop;
    public EaseType easeTest1;
    public float waitTest1;
    public QuestStatus doingQuest;
    public QuestStatus fetchingQuest_forRandom;
    public GameObject blob2;
    public GameObject bouncer;
    public float bounceForce;
    public GameObject blossom;
    public GameObject giftbox;
    public GameObject inventoryIconForShooting;
    public GameObject levelUpVfx;
    public GameObject mobletPoof;
    public GameObject playerLightPrefab;
    public GameObject playerPrefab2;
    public TextAsset backupReadmeText;
    public DialogueGroup rerouterDialogue;
    public GameObject sadDrips;
    public GameObject shootingStarSystem;
    public GameObject sparklePrefab;
    public GameObject sparklePrefabB;
    public GameObject sparklePrefabC;
    public GameObject sparks;
    public GameObject starrySky;
    public GameObject tileObject;
    public GameObject tilePrefab;
    public Material xrayMat;
    public GameObject[] battleLayoutPrefabs;
    public GameObject[] dialogueFX;
    public FarmBuilding[] farmBuildings;
    public GameObject finalePapersParticle;
    public GameObject finaleSinglePaper;
    public LayerMask defaultRaycastMask;
    public LayerMask everythingExceptUIMask;
    public LayerMask justPlayerRenderLayer;
    public LayerMask mobletsRaycastMask;
    public LayerMask renderUIMask;
    public NPCName[] npcsWhoCanShop;
    public UnityEngine.Mesh sphere;
    public GameObject balloonPrefab;
    public GameObject balloonPrefab_level2;
    public NeighbourAwareProperties[] neighbourPatterns;
    public GameObject balloonControllerPrefab;

	public EventTemplate badgetownArrival;
	public EventTemplate farmingTutorial;
	public EventTemplate et_default;
	public EventTemplate et_playerFarmEntrance;
	public EventTemplate et_shopping;
	public EventTemplate qt_trail0;
	public EventTemplate qt_trail2;
	public EventTemplate qt_nullwhereTrail;
	public EventTemplate et_debugging;
	public EventTemplate et_supplementaryBadgetown;
	public EventTemplate et_oobletQuests;

	public RuntimeAnimatorController noDanceAnimator;
	public RuntimeAnimatorController uiPlayerAnimator;
	public RuntimeAnimatorController salonAnimator;
	public RuntimeAnimatorController wearablesAnimator;
	public Texture2D cursor;
	public Texture2D cursor2;
	public Texture2D internetCursor;
	public Mesh figurineBase;
	public float testMaxAngleFeet = 20f;

	public Vector3 moneyMeshScaleInUI;

	public bool showTooltips;

	public float cameraLerpEntranceHeight;
	public float cameraLerpEntranceSpeed = 1f;
	public float cameraLerpEntranceSpeed2;
	public float sprintMultiplier = 1.7f;
	public float runningMagnitude;

	public float downwardHop = .35f;
	public float textLengthButtonWidthMultiplier;
	public int testXPEarnAmt;

	public OobletStats testOoblet;
	public NPCSchedule churlesSchedule;
	public string[] wearableNames;
	public string testMessage;
	public int testClip;
	public SceneTag[] badgetownScenes;

	   public DaySchedule miniOobletIslandLighting;
	      public NPCSchedule testPersimmySchedule;
			public NPCSchedule npcHiddenSchedule;

	public int testAvoidancePriority;
	/// <summary>
	/// Each level maps to a priority band in GetAvoidanceRange. Unity's NavMeshAgent treats a lower
	/// avoidancePriority as more important, so cutsceneActor agents are yielded to by all other
	/// bands.
	/// </summary>
	public enum AvoidanceLevel
	{
		staticNPC,
		player,
		walkingNPC,
		nudgeableNPC,
		ooblet,
		cutsceneActor,
	}
	/// <summary>
	/// Picks a new priority only when the current one is outside the band [min, max) or forceSet is
	/// true, so an agent keeps a stable value across repeated calls. For walkingNPC (4 to 24), an
	/// agent at 10 is left alone, while one at 50 is given a random value from 4 to 23.
	/// </summary>
	public static void SetAgentAvoidance (UnityEngine.AI.NavMeshAgent agent, AvoidanceLevel avoidanceLevel, bool forceSet = false)
	{
		int min;
		int max;
		GetAvoidanceRange (avoidanceLevel, out min, out max);
		if (agent.avoidancePriority < min || agent.avoidancePriority >= max || forceSet)
			agent.avoidancePriority = Random.Range (min, max);
	}
	/// <summary>
	/// Returns true when the tag appears anywhere in badgetownScenes; an empty array gives false.
	/// </summary>
	public bool IsThisSceneInBadgetown (SceneTag s)
	{
		for (int i = 0; i < badgetownScenes.Length; i++) {
			if (badgetownScenes [i] == s)
				return true;
		}
		return false;
	}
	public void TestThign ()
	{
		Debug.Log ("dsadsa");
	}
	/// <summary>
	/// Matches the asset's name exactly and returns the first farm building that matches. It logs a
	/// warning and returns null when none match.
	/// </summary>
	public FarmBuilding GetBuilding (string n)
	{
		for (int i = 0; i < farmBuildings.Length; i++) {
			if (farmBuildings [i].name == n)
				return farmBuildings [i];
		}
		Debug.LogWarning ("no building by that name");
		return null;
	}
	/// <summary>
	/// Returns the first preset in array order with any tag pair matching both weather and scene.
	/// With no match it logs a warning and falls back to dayPresets[0], so the array must not be
	/// empty.
	/// </summary>
	public DaySchedule GetLightingPresetByTags (GameManager.DayTag weather, LightingSceneTag sceneTag)
	{
		for (int i = 0; i < dayPresets.Length; i++) {
			for (int j = 0; j < dayPresets [i].tags.Length; j++) {
				if (dayPresets [i].tags [j].sceneTag == sceneTag && dayPresets [i].tags [j].weather == weather)
					return dayPresets [i];
			}
		}
		Debug.LogWarning ("no appropriate lighting preset found");
		return dayPresets [0];
	}
	/// <summary>
	/// Bands in priority order: cutsceneActor 0, staticNPC 2, player 3, walkingNPC 4 to 23,
	/// nudgeableNPC 24 to 43, ooblet 44 to 63. max is exclusive. No level uses 1, and an unlisted
	/// level yields -1 for both bounds.
	/// </summary>
	public static void GetAvoidanceRange (AvoidanceLevel avoidanceHelper, out int min, out int max)
	{
		//Radius/priority will decide how close a character can approach another without colliding
		switch (avoidanceHelper) {
		case AvoidanceLevel.cutsceneActor:
			min = 0;
			max = 1;
			break;
		case AvoidanceLevel.staticNPC:
			min = 2;
			max = 3;
			break;
		case AvoidanceLevel.player:
			min = 3;
			max = 4;
			break;
		case AvoidanceLevel.walkingNPC:
			min = 4;
			max = 24;
			break;
		case AvoidanceLevel.nudgeableNPC:
			min = 24;
			max = 44;
			break;
		case AvoidanceLevel.ooblet:
			min = 44;
			max = 64;
			break;
		default:
			min = -1;
			max = -1;
			break;
		}

	}
	public float timeBetweenTicks = 1;
	public float tickAmount = 1;
}
