/*
 * Start builds the destination rows from seven fixed scenes, adds the active island's scene when
 * an island is up, hooks the render and submit handlers to the list and fills it. Each row shows
 * the scene's name, plus a marker when it is the current scene. Rows for the current scene, or for
 * places CanFlyTo refuses, are disabled, and submitting one shows an error tip instead. Any other
 * pick goes to Fly, which closes the panel and has the LanderBalloon depart for that scene. Input
 * is read only while this panel is the top modal.
 */
using System.Collections.Generic;
using TownProjects;
using TMPro;
using UnityEngine;

/// <summary>
/// The balloon's map, opened once everyone is aboard: the player picks where to fly. A region opens once the
/// town's Oobnet tower is done and its own tower project has begun (Port Forward also needs the balloon upgrade,
/// Pantsabear Hill its relic, Tippy Top the end of the Pantsabear Hill events).
/// </summary>
public class UI_WorldMap : UI_Panel, IRecordInstance
{
    public static UI_WorldMap instance;

    public ListBehaviourHandler destinationsList;

    public static TextObject youAreHere;
    public static TextObject cantGoYet;

    /// <summary>
    /// Gives the row order of destinationsList; RenderDestination and SubmitDestination map a row
    /// index straight into it.
    /// </summary>
    List<SceneTag> destinations = new List<SceneTag>();

    public void RecordInstance()
    {
        instance = this;
    }

    /// <summary>
    /// Both fields stay null until this runs, so it must have run before a submit can need an error
    /// tip.
    /// </summary>
    public static void LocalizeStrings()
    {
        youAreHere = TextObject.Create("UI_WorldMap/youAreHere", "You are here!");
        cantGoYet = TextObject.Create("UI_WorldMap/cantGoYet", "The balloon can't fly there yet.");
    }

    void Start()
    {
        destinations = new List<SceneTag>
        {
            SceneTag.newBadgetown_whitebox,
            SceneTag.mamoonia,
            SceneTag.nullwhereTrail,
            SceneTag.portForward,
            SceneTag.dirigibleExterior,
            SceneTag.pantsabearHill,
            SceneTag.tippytop,
        };
        if (EventChain_OobletIslands.IslandActive() && EventChain_OobletIslands.instance != null)
        {
            // The island scene is added last, after the seven fixed rows.
            destinations.Add(EventChain_OobletIslands.instance.GetActiveIslandSceneTag());
        }

        destinationsList.renderDelegate += RenderDestination;
        destinationsList.submitDelegate += SubmitDestination;
        destinationsList.FillList(destinations.Count);
        destinationsList.TryToSelectIndex_FallBacktoClosest(0);
    }

    static SceneTag CurrentScene()
    {
        return ServiceSingleton<GameManager>.I().WhatSceneAreWeIn();
    }

    static bool Begun(TownProjectTag tag)
    {
        return TownProjectState.Get(tag).HasBegun();
    }

    static bool Done(TownProjectTag tag)
    {
        return TownProjectState.Get(tag).IsDone();
    }

    static bool CanFlyTo(SceneTag scene)
    {
        // Example: Port Forward, with the Badgetown Oobnet tower done and its own tower begun,
        // still gives false until balloonUpgrade is done; home needs nothing.
        if (scene == SceneTag.newBadgetown_whitebox)
        {
            return true;
        }
        if (!Done(TownProjectTag.badgetownOobnetTower))
        {
            return false;
        }
        switch (scene)
        {
            case SceneTag.mamoonia:
                return Begun(TownProjectTag.mamooniaTower);
            case SceneTag.nullwhereTrail:
                return Begun(TownProjectTag.nullwhereTower);
            case SceneTag.portForward:
                return Begun(TownProjectTag.portforwardTower) && Done(TownProjectTag.balloonUpgrade);
            case SceneTag.dirigibleExterior:
                return Begun(TownProjectTag.dirigible);
            case SceneTag.pantsabearHill:
                return Begun(TownProjectTag.pantsabearHillTower) && Done(TownProjectTag.pantsabearRelic);
            case SceneTag.tippytop:
                return ManagerSingleton<QuestManager>.I().pantsabearHill_state == EventChain_PantsabearHill.EventState.done;
        }
        // The islands are only listed while one is active.
        return EventChain_OobletIslands.IslandActive();
    }

    void RenderDestination(int index, Transform root)
    {
        SceneTag scene = destinations[index];
        // This is checked on every render, so the marker and the disabling follow whichever scene
        // the map is opened in.
        bool here = scene == CurrentScene();

        root.Find("btn/text").GetComponent<TMP_Text>().text = SceneInfo.Get(scene).sceneVisualName_obj;
        root.Find("btn/here").gameObject.SetActive(here);
        if (here || !CanFlyTo(scene))
        {
            root.GetComponentInChildren<AltButtonJuice2>().Disable();
        }
    }

    void SubmitDestination(int index, Transform root)
    {
        SceneTag scene = destinations[index];
        // Repeats the two checks that disabled the row, so the player gets the matching error tip
        // instead of a flight.
        if (scene == CurrentScene())
        {
            ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(youAreHere.ToString());
            return;
        }
        if (!CanFlyTo(scene))
        {
            ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(cantGoYet.ToString());
            return;
        }
        Fly(scene);
    }

    void Fly(SceneTag scene)
    {
        BeginClose();
        // Uses the first active LanderBalloon found in the loaded scenes, which must exist while
        // the map is open.
        FindObjectOfType<LanderBalloon>().DepartViaBalloon(scene);
    }

    void Update()
    {
        // Any panel stacked above the map keeps the input, since only the highest modal reads it.
        if (closing || ManagerSingleton<UIManager>.I().highestModal != this)
        {
            return;
        }
        InputController.GetInputObjects(out InputController input, out Rewired.Player player);
        // Everyone is aboard already, so backing out flies the balloon back down where it is.
        if (input.CancelBtn(player))
        {
            Fly(CurrentScene());
        }
    }
}
