/*
 * Asset holding one tutorial text entry per tutorial step, plus a sprite, reached through the data
 * library by Get. The static current field holds the tutorial text now running, which End finishes
 * and clears.
 */
using UnityEngine;

using LoREmu;

using MessyData;

using GameAnalyticsSDK;

[CreateAssetMenu(fileName ="TutorialTextLibrary", menuName = "Scriptable/New Tutorial Text Library")]
public class TutorialTextLibrary : ScriptableObject
{
    public TutorialTextObject openGrumboire;
    public TutorialTextObject splainBattlePlan_new;

    public TutorialTextObject splainBattle_A;
    public TutorialTextObject splainBattle_A1;
    public TutorialTextObject splainBattle_A2;
    public TutorialTextObject splainBattle_B;
    public TutorialTextObject splainBattle_C;
    public TutorialTextObject splainBattle_D;

    public TutorialTextObject treabieFeedy;

    public TutorialTextObject hotbarSelect;

    public TutorialTextObject farmMode;
    public TutorialTextObject farmMode_water;
    public TutorialTextObject tillTheLand;
    public TutorialTextObject plantTheSeeds;

    public TutorialTextObject splainEnergy;
    public TutorialTextObject splainEnergy2;
    public TutorialTextObject splainEnergy3;

    public TutorialTextObject splainFishing;
    public TutorialTextObject splainFishing2;

    public TutorialTextObject splainWishies;
    public TutorialTextObject splainWishies2;
    public TutorialTextObject splainWishies3;

    public TutorialTextObject splainFurnitureInv;
    public TutorialTextObject splainFurnitureDecorMode;

    public TutorialTextObject halloweenPail;

    /// <summary>
    /// Static, so it is shared by every library asset and only one tutorial text is tracked at a
    /// time.
    /// </summary>
    public static TutorialTextObject current;

    public static TutorialTextLibrary Get() => DataLibrary.Get().tutorialTextLibrary;

    public void End()
    {
        // End does nothing when no tutorial is running, so calling it twice in a row is harmless.
        if (current == null) return;
        current.End();
        current = null;
    }

    public Sprite wishiesUI;
}
