/*
 * Lists fast-travel destinations and checks each one against the player's progress. The Cant*
 * checks return true when travel is blocked. Called with react true, they show a tutorial message
 * for the first requirement that is not met. RenderScene calls them silently to disable buttons,
 * and SubmitScene calls them with messages before any travel.
 */
using UnityEngine;
using TMPro;
using System.Collections;
using System.Collections.Generic;

public class UI_QuickRegionChange : UI_Panel, IRecordInstance
{
    public static UI_QuickRegionChange instance;

	List<SceneTag> scenes;
    public ListBehaviourHandler lbh;
    public GameObject noDestinations; 
	public TutorialTextObject badgetownTowerReq;
	public TutorialTextObject mamooniaNotActiveReq;
	public TutorialTextObject genericCant;
	public TutorialTextObject nullwhereNotActiveReq;
	public TutorialTextObject portforwardNotActiveReq;
	public TutorialTextObject noBalloonUpgrade;
	public TutorialTextObject pantsabearNotActiveReq;
	public TutorialTextObject noPantsabearRelic;
	public TutorialTextObject dirigibleNotActiveReq;
	public TutorialTextObject meetTinstleFirst;
	public TutorialTextObject finishEventFirst;

	public void RecordInstance()
	{
		instance = this;
	}

	/// <summary>
	/// Blocks travel while any current event chain is almost finished. In Badgetown it asks the
	/// player to finish the event; anywhere else it asks them to meet Tinstle first.
	/// </summary>
	bool NeedTinstleFirst(bool react)
    {
		bool needTinstle = false;
		// The loop bound is 0 when no event chains exist, so nothing is read.
		for (int i = 0; i < (ManagerSingleton<WorldManager>.I().currentEventChainsExist ? ManagerSingleton<WorldManager>.I().currentEventChains.Count : 0); i++)
		{
            if (ManagerSingleton<WorldManager>.I().currentEventChains.Count == 0)
				return false;
			var ce = ManagerSingleton<WorldManager>.I().currentEventChains[i];
			if (ce != null && ce.IsAlmostFinished())
            {
				needTinstle = true;
            }
        }
		if (ServiceSingleton<GameManager>.I().WhatSceneAreWeIn() == SceneTag.newBadgetown_whitebox)
        {
			if (needTinstle)
			{
				if (react)
					NoGo(finishEventFirst);
				return true;
			}
		}
        else
        {
			if (needTinstle)
			{
				if (react)
					NoGo(meetTinstleFirst);
				return true;
			}
		}
		return false;
    }

	bool CantGoToMamoonia(bool react)
	{
		// Every destination check starts by requiring the Badgetown oobnet tower; the checks after
		// it run in order, and the first one that fails supplies the message.
		if (!TownProjectState.Get(TownProjects.TownProjectTag.badgetownOobnetTower).IsDone())
        {
			if (react)
				NoGo(badgetownTowerReq); 
			return true;
        }
        if (!(TownProjectState.Get(TownProjects.TownProjectTag.mamooniaTower).IsActive() || TownProjectState.Get(TownProjects.TownProjectTag.mamooniaTower).IsDone()))
        {
			if (react)
				NoGo(mamooniaNotActiveReq);
			return true;
        }

		return NeedTinstleFirst(react);
    }

	bool CantGoToNullwhere(bool react)
	{
		if (!TownProjectState.Get(TownProjects.TownProjectTag.badgetownOobnetTower).IsDone())
        {
			if (react)
				NoGo(badgetownTowerReq);
			return true;
		}
		bool show = TownProjectState.Get(TownProjects.TownProjectTag.nullwhereTower).IsActive() || TownProjectState.Get(TownProjects.TownProjectTag.nullwhereTower).IsDone();
		// Nullwhere needs its own tower to be active or done, and the Mamoonia chain or the
		// Mamoonia tower to be done.
		if (!(QuestManager.I().mamoonia_state == EventChain_Mamoonia.EventState.done || TownProjectState.Get(TownProjects.TownProjectTag.mamooniaTower).IsDone()))
        {
			show = false;
        }
		if (!show)
        {
			if (react)
				NoGo(nullwhereNotActiveReq);
			return true;
        }
		return NeedTinstleFirst(react);
	}
	bool CantGoToPortforward(bool react)
	{
		if (!TownProjectState.Get(TownProjects.TownProjectTag.badgetownOobnetTower).IsDone())
		{
			if (react)
				NoGo(badgetownTowerReq);
			return true;
		}
		bool show = TownProjectState.Get(TownProjects.TownProjectTag.portforwardTower).IsActive() || TownProjectState.Get(TownProjects.TownProjectTag.portforwardTower).IsDone();
		bool nwDone = QuestManager.I().nullwhere_state == EventChain_NullwhereTrail3.EventState.done || TownProjectState.Get(TownProjects.TownProjectTag.nullwhereTower).IsDone();
		bool balloonUpgraded = TownProjectState.Get(TownProjects.TownProjectTag.balloonUpgrade).IsDone();
		if (!nwDone)
        {
			show = false;
        }
		if (!show)
		{
			if (react)
				NoGo(portforwardNotActiveReq); 
			return true;
		}
		// The balloon upgrade is checked only after the destination itself is open, so its message
		// wins only when that is the sole missing requirement.
		if (!balloonUpgraded)
		{
			if (react)
				NoGo(noBalloonUpgrade);
			return true;
		}
		return NeedTinstleFirst(react);
	}

	bool CantGoToDirigible(bool react)
	{
		if (!TownProjectState.Get(TownProjects.TownProjectTag.badgetownOobnetTower).IsDone())
		{
			if (react)
				NoGo(badgetownTowerReq);
			return true;
		}
		// Dirigible uses HasBegun rather than IsActive, and needs the Nullwhere chain or the
		// Nullwhere tower to be done.
		bool show = TownProjectState.Get(TownProjects.TownProjectTag.dirigible).HasBegun() || TownProjectState.Get(TownProjects.TownProjectTag.dirigible).IsDone();
		if (!(QuestManager.I().nullwhere_state == EventChain_NullwhereTrail3.EventState.done || TownProjectState.Get(TownProjects.TownProjectTag.nullwhereTower).IsDone()))
		{
			show = false;
		}

		if (!show)
		{
			if (react)
				NoGo(dirigibleNotActiveReq);
			return true;
		}
		return NeedTinstleFirst(react);
	}
	bool CantGoPantsabearHill(bool react)
	{
		if (!TownProjectState.Get(TownProjects.TownProjectTag.badgetownOobnetTower).IsDone())
		{
			if (react)
				NoGo(badgetownTowerReq);
			return true;
		}
		bool show = TownProjectState.Get(TownProjects.TownProjectTag.pantsabearHillTower).IsActive() || TownProjectState.Get(TownProjects.TownProjectTag.pantsabearHillTower).IsDone();
		bool eventDone = QuestManager.I().portforward2_state == EventChain_PortForward.EventState.done || TownProjectState.Get(TownProjects.TownProjectTag.portforwardTower).IsDone();
		bool pantsabearHaveRelic = TownProjectState.Get(TownProjects.TownProjectTag.pantsabearRelic).IsDone();
		bool pantsabearBegun = TownProjectState.Get(TownProjects.TownProjectTag.pantsabearRelic).HasBegun();
		// Pantsabear Hill also needs the relic project to have begun. Owning the relic is checked
		// separately afterwards, with its own message.
		if (!eventDone || !pantsabearBegun)
		{
			show = false;
		}

		if (!show)
		{
			if (react)
				NoGo(pantsabearNotActiveReq);
			return true;
		}
		if (!pantsabearHaveRelic)
		{
			if (react)
				NoGo(noPantsabearRelic);
			return true;
		}
		return NeedTinstleFirst(react);
	}

	bool CantGoTippyTop(bool react)
	{
		if (!TownProjectState.Get(TownProjects.TownProjectTag.badgetownOobnetTower).IsDone())
		{
			if (react)
				NoGo(badgetownTowerReq);
			return true;
		}
		bool show = true;
		// Past the tower check, Tippy Top is blocked without a message until the Pantsabear Hill
		// chain is done.
		if (!(QuestManager.I().pantsabearHill_state == EventChain_PantsabearHill.EventState.done))
		{
			show = false;
		}

		return show == false;
	}

	bool CantGoOobletIslands(bool react)
    {
		return !EventChain_OobletIslands.IslandActive();
    }

	bool CantGoHere(bool react)
    {
		if (react)
			NoGo(genericCant);
		return true;

    }

	void NoGo(TutorialTextObject v)
    {
		// Stops any earlier message timer, so a new message gets its own full 10 seconds.
		this.StopAllCoroutines();
		StartCoroutine(NoGo_R(v));
    }

	IEnumerator NoGo_R(TutorialTextObject v)
	{
		v.ShowIfNotShowing();
		// The message is ended after 10 seconds of real time.
		yield return new WaitForSecondsRealtime(10f);
		TutorialTextLibrary.Get().End();
	}

    private void Awake()
    {
		UIManager.I().GetPanel<UI_GenericModal>(null, 3);
    }
    public override void OnPanelIsClosing()
    {
		// Closing the panel also closes the generic modal and any tutorial message still showing.
		UI_GenericModal.CloseIfInstanced();
		TutorialTextLibrary.Get().End();
    }

    void Start()
    {
        scenes = new List<SceneTag>();
		scenes.Add(SceneTag.mamoonia);
		scenes.Add(SceneTag.nullwhereTrail);
		scenes.Add(SceneTag.portForward);
		scenes.Add(SceneTag.dirigibleExterior);
		scenes.Add(SceneTag.pantsabearHill);
		scenes.Add(SceneTag.tippytop);
		scenes.Add(SceneTag.newBadgetown_whitebox);

		// An island scene is added only when an island is active and its event chain instance
		// exists.
		if (EventChain_OobletIslands.IslandActive() && EventChain_OobletIslands.instance != null)
		{
			scenes.Add(EventChain_OobletIslands.instance.GetActiveIslandSceneTag());
		}

		// The current scene is removed so the player cannot travel to where they already are.
		scenes.Remove(ServiceSingleton<GameManager>.I().WhatSceneAreWeIn());

		lbh.renderDelegate += RenderScene;
		lbh.submitDelegate += SubmitScene;
		lbh.FillList(scenes.Count);
		noDestinations.SetActive(scenes.Count == 0);
    }

    private void RenderScene(int index, Transform root)
    {
		SceneTag innerScene = scenes[index];
		// Passing false disables the button without showing any message.
		bool disabled = SceneDisabled(innerScene, false);
		bool newJuice = false;


		root.Find("btn/comingSoon").gameObject.SetActive(newJuice);
		if (disabled)
			root.GetComponentInChildren<AltButtonJuice2>().Disable();
		root.Find("btn/text").GetComponent<TMP_Text>().text = SceneInfo.Get(scenes[index]).sceneVisualName_obj;
    }

	bool SceneDisabled (SceneTag scene, bool react)
	{
		// Badgetown and island destinations are never disabled here.
		switch (scene)
		{
			case SceneTag.mamoonia:
				return CantGoToMamoonia(react);
			case SceneTag.nullwhereTrail:
				return CantGoToNullwhere(react);
			case SceneTag.portForward:
				return CantGoToPortforward(react);
			case SceneTag.dirigibleExterior:
				return CantGoToDirigible(react);
			case SceneTag.pantsabearHill:
				return CantGoPantsabearHill(react);
			case SceneTag.tippytop:
				return CantGoTippyTop(react);
		}
		return false;
	}

    private void SubmitScene(int index, Transform root)
    {
		// Re-checks the destination with messages on, then lets SceneAction take over before the
		// panel closes.
		if (SceneDisabled(scenes[index],true))
			return;
		if (SceneAction(scenes[index]))
			return;
		BeginClose();
		Debug.LogError("this UI can be deleted");
    }

    private bool SceneAction(SceneTag sceneTag)
    {
		if (sceneTag == SceneTag.mamoonia)
        {
			// While the Mamoonia tower project is available, choosing Mamoonia opens the task
			// prompt instead, and confirming it begins that project.
			if ((TownProjectState.Get(TownProjects.TownProjectTag.mamooniaTower).Status == TownProjects.TownProjectStatus.available))
			{
				UIManager.I().GetPanel<UI_TinstleTaskInitiate>().Init_NoCam(TownProjects.TownProjectTag.mamooniaTower);
				UI_TinstleTaskInitiate.instance.action += TownProjectState.Get(TownProjects.TownProjectTag.mamooniaTower).Begin;
				return true;
			}
			return false;


		}
		return false;
	}

	void Update()
    {
		if (closing) return;
		if (ManagerSingleton<UIManager>.I().NewerModalsExist(this)) return;
		InputController.GetInputObjects(out InputController con, out Rewired.Player p);
		if (con.CancelBtn(p))
			BeginClose();
    }
	
}
