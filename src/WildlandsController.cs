/*
 * Keeps Wildlands areas locked until the player reaches them. At Start each area compares the
 * stored level with its unlock level and shows its obstacles and traffic cone while locked, and
 * the no-entry radii of each area transform are read once. Every half second, a player standing
 * inside a locked area's radii is teleported to the wilds entrance that leads to town. The static
 * SceneWasLoaded spawns the Wildlands sign when the town scene loads.
 */
using UnityEngine;

public class WildlandsController : MonoBehaviour
{
    [System.Serializable]
    public class WildlandsArea
    {
        public bool enabled;
        public GameObject[] obstacles;
        public GameObject trafficCone;

        internal void Enable(int playerFacingLevel)
        {
            // playerFacingLevel is one more than the stored level; for example, unlock level 6
            // needs a stored level of 5 or more, which is shown as "Level 6".
            int level = playerFacingLevel-1;

            // This is the only place enabled is set, so an area stays locked until Start runs
            // again.
            enabled = ManagerSingleton<WorldManager>.I().wildlandsLevel >= level;

            for (int i = 0; i < obstacles.Length; i++)
            {
                obstacles[i].SetActive(!enabled);
            }
            trafficCone.SetActive(!enabled);        
        }
    }

    public Transform spicyArea;
    public Transform fishingArea;
    public Transform nurnyArea;

    public WildlandsArea spicy, fishing, nurnyMine;

    NumberLibrary.Radius[] noEntry_spicy, noEntry_fishing, noEntry_nurnyMine; 

    // Start is called before the first frame update
    void Start()
    {
        spicy.Enable(WildlandsSystemLibrary.Get().spicyAreaUnlockLevel);
        fishing.Enable(WildlandsSystemLibrary.Get().fishingAreaUnlockLevel);
        nurnyMine.Enable(WildlandsSystemLibrary.Get().nurnyAreaUnlockLevel);

        noEntry_spicy = SceneData.GetRadii(spicyArea);
        noEntry_fishing = SceneData.GetRadii(fishingArea);
        noEntry_nurnyMine = SceneData.GetRadii(nurnyArea);

    }

    float lastTick = 0;

    // Update is called once per frame
    void Update()
    {
        // Checks every half second of scaled time rather than on every frame.
        if (Time.time>lastTick+.5f)
        {
            CheckPos();
            lastTick = Time.time;
        }
    }

    void CheckPos()
    {
        if (!spicy.enabled) NoEntry(noEntry_spicy);
        if (!fishing.enabled) NoEntry(noEntry_fishing);
        if (!nurnyMine.enabled) NoEntry(noEntry_nurnyMine);
    }

    void NoEntry(NumberLibrary.Radius[] radii)
    {
        if (!Player.HasInstance) return;
        Vector3 pPos = Player.instance.transform.position;
        if(HelperMonkey.PositionIsInsideRadii(radii, pPos))
        {
            Player.instance.Teleport(SceneInfo.Get(SceneTag.badgetownWilds).GetEntranceHookTo(SceneTag.newBadgetown_whitebox).position, Quaternion.identity);
        }
    }

    internal static void SceneWasLoaded(SceneTag s)
    {
        if(s == SceneTag.newBadgetown_whitebox)
        {
            Instantiate(WildlandsSystemLibrary.Get().wildlandsSign);
        }
    }
}
