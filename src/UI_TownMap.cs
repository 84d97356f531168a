/*
 * Town map panel with three marker lists: befriendable NPCs plus polt, the herds logged for the
 * Badgetown region, and town projects that are active, seen or available. Init finds two scene
 * markers that bound the town, gathers the data, binds render, select and deselect delegates and
 * fills each list. Each frame Update moves every marker by mapping a world position between those
 * bounds onto the map rectangle in DrawPos. Selecting a row shows its hover; selecting a task also
 * draws a full task row into tinstleTaskRenderer through UI_TinstleTasks_New.
 */
using System;

using System.Collections.Generic;

using FarmingData;
using ItemData;

using Rewired;
using Rewired.UI.ControlMapper;

using UnityEngine;

using LoREmu;
using TMPro;

using Bedtime;
using System.IO;
using UnityEngine.UI;
using MessyData;
using TownProjects;

public class UI_TownMap : UI_Panel, IRecordInstance
{
    public static UI_TownMap instance;
    public void RecordInstance() { instance = this; }

    public List<NPCName> befriendable;
    public List<NPCStatus> befriendable_statuses;
    public RectTransform map;
    public Transform badgetown_topLeft;
    public Transform badgetown_bottomRight;
    /// <summary>
    /// Working values of the latest DrawPos call; recomputed on every call and not read anywhere
    /// else.
    /// </summary>
    float totalX;
    float refX;
    float totalZ;
    float refZ;
    Vector2 refVal;

    public ListBehaviourHandler npcsList;
    public ListBehaviourHandler oobletsList;
    public ListBehaviourHandler tinstleTasksList;

    HerdLog[] herds;
    public List<TownProjectTag> availableTownProjects;
    public Transform tinstleTaskRenderer;

    public void Init()
    {
        // Both markers must exist in the loaded scene; they are the corners of the world rectangle
        // that DrawPos maps onto the map.
        badgetown_topLeft = GameObject.Find("badgetown_topLeft").transform;
        badgetown_bottomRight = GameObject.Find("badgetown_bottomRight").transform;

        FetchNPCs();
        FetchOoblets();
        FetchTinstleTasks();

        npcsList.renderDelegate += RenderNPC;
        npcsList.selectDelegate += SelectNPC;
        npcsList.deselectDelegate += DeselectNPC;
        npcsList.FillList(befriendable.Count);

        oobletsList.renderDelegate += RenderOoblet;
        oobletsList.selectDelegate += SelectOoblet;
        oobletsList.deselectDelegate += DeselectOoblet;
        oobletsList.FillList(herds.Length);

        tinstleTasksList.renderDelegate += RenderTinstleTask;
        tinstleTasksList.selectDelegate += SelectTinstleTask;
        tinstleTasksList.deselectDelegate += DeselectTinstleTask;
        tinstleTasksList.FillList(availableTownProjects.Count);
    }

    private void DeselectTinstleTask(int index, Transform root)
    {
        tinstleTaskRenderer.gameObject.SetActive(false);
        root.Find("hover").gameObject.SetActive(false);
    }

    private void SelectTinstleTask(int index, Transform root)
    {
        root.Find("hover").gameObject.SetActive(true);
        ShowTinstleTask(availableTownProjects[index]);
        // Rendering again after showing the detail also puts the task marker back at its map
        // position.
        RenderTinstleTask(index, root);
    }

    private void ShowTinstleTask(TownProjectTag townProjectTag)
    {
        tinstleTaskRenderer.gameObject.SetActive(true);
        UI_TinstleTasks_New.RenderTP_S(townProjectTag, tinstleTaskRenderer);
        
    }

    private void RenderTinstleTask(int index, Transform root)
    {
        TownProjectTag tag = availableTownProjects[index];
        root.GetComponentInChildren<ContainedText>(true).SetText(TextObject.Create("UI_Misc/TinstleTasksLabel", "Tinstle Task!").ToString());
        // Tasks use a fixed map position from the project data instead of a live object.
        DrawPos(TownProject.Get(tag).positionInBadgetown_map, root as RectTransform);
    }

    private void FetchTinstleTasks()
    {
        availableTownProjects = new List<TownProjectTag>();
        // Uses the task panel prefab's list, so the map shows the same projects, kept only when
        // active, activeSeen or available.
        List<TownProjectTag> showThese = UI_TinstleTasks_New.GetShowThese();
        foreach (TownProjectTag tag in showThese)
        {
            TownProjectStatus status = TownProject.Get(tag).Status();
            if(status == TownProjectStatus.activeSeen || status == TownProjectStatus.active 
                || status == TownProjectStatus.available)
                availableTownProjects.Add(tag);
        }
    }

    private void DeselectOoblet(int index, Transform root)
    {
        root.Find("hover").gameObject.SetActive(false);
    }

    private void SelectOoblet(int index, Transform root)
    {
        root.Find("hover").gameObject.SetActive(true);
        RenderOoblet(index, root);
    }

    private void RenderOoblet(int index, Transform root)
    {
        HerdLog herd = herds[index];
        // The label comes from the first ooblet, so every herd log needs at least one ooblet.
        root.GetComponentInChildren<ContainedText>(true).SetText(herd.ooblets[0].oobletType.visualName_obj);
    }

    private void FetchOoblets()
    {
        herds = RegionLog.Get(SceneTag.newBadgetown_whitebox).herdLogs;
    }

    private void FetchNPCs()
    {
        befriendable = NPCLibrary.Get().GetBefriendableNPCs(true);
        // polt is added after the fetched NPCs, so it always takes the last row.
        befriendable.Add(NPCName.polt);
        // Built parallel to befriendable so index i names the same NPC in both lists; Update
        // depends on that pairing.
        befriendable_statuses = new List<NPCStatus>();
        for (int i = 0; i < befriendable.Count; i++)
        {
            befriendable_statuses.Add(NPCStatus.Get(befriendable[i]));
        }
    }

    private void SelectNPC(int index, Transform root)
    {
        root.Find("hover").gameObject.SetActive(true);
        RenderNPC(index, root);
    }

    private void DeselectNPC(int index, Transform root)
    {
        root.Find("hover").gameObject.SetActive(false);
    }

    private void RenderNPC(int index, Transform root)
    {
        root.GetComponentInChildren<ContainedText>(true).SetText(StaticNPCData.Get(befriendable[index]).npcName_obj);
        root.Find("hover/portrait").GetComponent<Image>().sprite = StaticNPCData.Get(befriendable[index]).portrait;
        root.Find("btn/portrait").GetComponent<Image>().sprite = StaticNPCData.Get(befriendable[index]).portrait;
    }

    void Update()
    {
        if (badgetown_bottomRight == null || badgetown_topLeft == null) return;
        if (opening || closing) return;

        InputController input;
        Rewired.Player player;
        InputController.GetInputObjects(out input, out player);

        if (input.CancelBtn(player))
            BeginClose();
        // Each loop runs over the UI items but indexes the data list with the same i, so item
        // counts must match the counts Init filled from.
        for (int i = 0; i < npcsList.uiList.items.Length; i++)
            DrawNPCPosition(befriendable_statuses[i], npcsList.uiList.items[i].transform as RectTransform);

        for (int i = 0; i < oobletsList.uiList.items.Length; i++)
            DrawOobletPosition(herds[i].ooblets[0], oobletsList.uiList.items[i].transform as RectTransform);
        
        for (int i = 0; i < tinstleTasksList.uiList.items.Length; i++)
            DrawTaskPosition(availableTownProjects[i], tinstleTasksList.uiList.items[i].transform as RectTransform);
    }

    private void DrawTaskPosition(TownProjectTag townProjectTag, RectTransform rectTransform)
    {
        DrawPos(TownProject.Get(townProjectTag).positionInBadgetown_map, rectTransform);
    }

    private void DrawOobletPosition(OobletStats oobletStats, RectTransform rectTransform)
    {
        // An ooblet that is not spawned in the world keeps its marker where it last was.
        if (oobletStats.oobletInWorld == null) return;
        DrawPos(oobletStats.oobletInWorld.transform.position, rectTransform);
    }

    private void DrawNPCPosition(NPCStatus nPCStatus, RectTransform rectTransform)
    {
        // An NPC in the scene uses its live position; otherwise its current scene's fixed map
        // position, or world origin when there is no scene or no SceneInfo for it.
        if (nPCStatus.npcInScene != null)
        {
            DrawPos(nPCStatus.npcInScene.transform.position, rectTransform);
        }
        else
        {
            SceneTag sceneTag = nPCStatus.currentScene;

            if (sceneTag == SceneTag.notApplicable) { DrawPos(Vector3.zero, rectTransform); return; }

            SceneInfo sceneInfo = SceneInfo.Get(sceneTag);

            if(sceneInfo == null) { DrawPos(Vector3.zero, rectTransform); return; }
            
            Vector3 pos = sceneInfo.positionOnMap;
            
            DrawPos(pos, rectTransform);
        }
    }

    /// <summary>
    /// Turns x and z into fractions of the span between the corners, then scales by map size,
    /// negating y so larger z fractions place markers lower. Example: corners at x 0 and 200, world
    /// x 50 gives 0.25, so on an 800-wide map the marker sits at x 200. The corners must differ in
    /// both x and z, or the fractions become infinite or NaN.
    /// </summary>
    private void DrawPos(Vector3 inWorldPos, RectTransform uiPos)
    {
        totalX = badgetown_bottomRight.position.x - badgetown_topLeft.position.x;
        refX = inWorldPos.x - badgetown_topLeft.position.x;
        totalZ = badgetown_bottomRight.position.z - badgetown_topLeft.position.z;
        refZ = inWorldPos.z - badgetown_topLeft.position.z;
        refVal = new Vector2(refX / totalX, refZ / totalZ);
        uiPos.anchoredPosition = new Vector2(map.sizeDelta.x * refVal.x, -(map.sizeDelta.y * refVal.y));
    }
}
