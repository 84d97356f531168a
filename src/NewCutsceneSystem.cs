using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays a CutsceneTemplate: the game goes into its cutscene state, the screen fades as the template says, the actors
/// stand at their hooks (other NPCs out of the way if the scene is cleared), the camera looks at the first speaker,
/// the music changes and the dialogue runs; at the end everyone is put back, the camera returns to the player and the
/// end action runs. A chained cutscene follows.
/// </summary>
public class NewCutsceneSystem : ManagerSingleton<NewCutsceneSystem>
{
	public delegate void CutsceneDelegate();

	/// <summary>
	/// Called once, when the cutscene playing now is over (after its last fade); then cleared.
	/// </summary>
	public event CutsceneDelegate endAction_afterFade;

	public float fadeTime = 0.5f;
	public CutsceneTemplate current;

	GameObject hooks;
	readonly List<NPCController> actors = new List<NPCController>();
	readonly List<bool> actorsStayedStill = new List<bool>();
	readonly List<NPCController> spawnedActors = new List<NPCController>();
	readonly List<GameObject> clearedAway = new List<GameObject>();

	void Awake()
	{
		SingletonBehaviour();
	}

	public static void StaticGO(CutsceneTemplate template)
	{
		I().GO(template);
	}

	/// <summary>
	/// Plays the cutscene; one asked for while another plays is not played.
	/// </summary>
	public void GO(CutsceneTemplate template)
	{
		if (current != null)
		{
			Debug.LogWarning("cutscene " + template.name + " asked for while " + current.name + " plays");
			return;
		}
		current = template;
		StartCoroutine(Play(template));
	}

	IEnumerator Play(CutsceneTemplate t)
	{
		GameManager gm = ServiceSingleton<GameManager>.I();
		gm.TransitionState(GameManager.GameState.cutscene, 0f);
		if (Player.HasInstance)
			Player.instance.NullInteraction();
		if (t.fo_beginning)
			yield return FadeOut();
		if (t.header_beginning > 0f)
			yield return new WaitForSeconds(t.header_beginning);

		SetUp(t);
		if (t.music != null)
			ManagerSingleton<MusicManager>.I().TransitionToThisMusic(t.music, fadeTime, fadeTime);
		if (t.fi_beginning)
			yield return FadeIn();

		if (t.dialogueGroup != null)
		{
			DialogueHandler.HijackTalkyOrder(t.dialogueGroup);
			ManagerSingleton<DialogueHandler>.I().BeginCutsceneDialogue(t.firstPersonToTalk);
			while (ManagerSingleton<DialogueHandler>.I().InDialogue)
				yield return null;
			// The end of the dialogue puts the game back in its normal state; the rest plays without the frame.
			gm.TransitionState(GameManager.GameState.cutscene_noFrame, 0f);
		}

		if (t.header_end > 0f)
			yield return new WaitForSeconds(t.header_end);
		if (t.fo_end)
			yield return FadeOut();
		if (t.endWaits_0 > 0f)
			yield return new WaitForSeconds(t.endWaits_0);
		TearDown(t);
		if (t.fi_end)
			yield return FadeIn();
		if (t.endWaits_1 > 0f)
			yield return new WaitForSeconds(t.endWaits_1);
		if (t.transitionToNormalState)
			gm.GoToNormalState();

		current = null;
		CutsceneDelegate end = endAction_afterFade;
		endAction_afterFade = null;
		if (end != null)
			end();
		if (t.chainedCutscene != null)
			GO(t.chainedCutscene);
	}

	IEnumerator FadeOut()
	{
		FadeInFadeOut.I().FadeToBlack(fadeTime, 0f, FadeInFadeOut.fademode.circle, null);
		while (!FadeInFadeOut.TotallyBlack())
			yield return null;
	}

	IEnumerator FadeIn()
	{
		yield return StartCoroutine(FadeInFadeOut.I().BeginFadeToNotBlack(fadeTime, 0f, FadeInFadeOut.fademode.circle));
	}

	/// <summary>
	/// Puts each actor at its hook (one not in the scene is made there), clears the other NPCs away if the template
	/// says so, and points the camera.
	/// </summary>
	void SetUp(CutsceneTemplate t)
	{
		hooks = t.hooks != null ? Instantiate(t.hooks) : null;
		actors.Clear();
		actorsStayedStill.Clear();
		spawnedActors.Clear();
		clearedAway.Clear();
		for (int i = 0; i < t.actors.Length; i++)
		{
			Transform hook = Hook(t.actors[i].startAtHook);
			NPCController npc = NPCController.Get(t.actors[i].npc);
			if (npc == null)
			{
				if (hook == null)
					continue;
				npc = ManagerSingleton<WorldManager>.I().InstanceNPC(t.actors[i].npc, hook, false, true);
				spawnedActors.Add(npc);
			}
			else if (hook != null)
			{
				npc.transform.position = hook.position;
				npc.transform.rotation = hook.rotation;
			}
			actors.Add(npc);
			actorsStayedStill.Add(npc.stayStill);
			npc.stayStill = true;
		}
		if (t.clearScene)
		{
			foreach (NPCController npc in FindObjectsOfType<NPCController>())
			{
				if (!actors.Contains(npc))
				{
					npc.gameObject.SetActive(false);
					clearedAway.Add(npc.gameObject);
				}
			}
		}

		if (CameraLerp.instance == null)
			return;
		Transform target = string.IsNullOrEmpty(t.preWarmCamOverrideTarget) ? null : Hook(t.preWarmCamOverrideTarget);
		if (target == null)
			target = FirstSpeaker(t);
		if (target != null)
			CameraLerp.instance.ChangeTarget(target);
		CameraLerp.instance.SwitchState(t.preWarmCamOverride != null ? t.preWarmCamOverride : t.camA);
		if (t.preWarmCam)
			CameraLerp.instance.InstantSnapToState();
	}

	/// <summary>
	/// With resetEveryoneAtEnd the actors made for the cutscene go and the others walk back to their places; the NPCs
	/// cleared away come back, and the camera returns to the player.
	/// </summary>
	void TearDown(CutsceneTemplate t)
	{
		if (t.resetEveryoneAtEnd)
		{
			for (int i = 0; i < actors.Count; i++)
			{
				if (actors[i] == null)
					continue;
				if (spawnedActors.Contains(actors[i]))
					Destroy(actors[i].gameObject);
				else
					actors[i].stayStill = actorsStayedStill[i];
			}
		}
		for (int i = 0; i < clearedAway.Count; i++)
		{
			if (clearedAway[i] != null)
				clearedAway[i].SetActive(true);
		}
		if (hooks != null)
			Destroy(hooks);
		actors.Clear();
		actorsStayedStill.Clear();
		spawnedActors.Clear();
		clearedAway.Clear();
		if (CameraLerp.instance != null)
		{
			CameraLerp.instance.DefaultState();
			CameraLerp.instance.ChangeTargetToPlayer();
			CameraLerp.instance.InstantSnapToState();
		}
	}

	Transform FirstSpeaker(CutsceneTemplate t)
	{
		for (int i = 0; i < actors.Count; i++)
		{
			if (actors[i].npc == t.firstPersonToTalk)
				return actors[i].transform;
		}
		if (actors.Count > 0)
			return actors[0].transform;
		return hooks != null ? hooks.transform : null;
	}

	/// <summary>
	/// The hook of that name anywhere under the cutscene's hooks.
	/// </summary>
	Transform Hook(string hookName)
	{
		return hooks == null || string.IsNullOrEmpty(hookName) ? null : FindDeep(hooks.transform, hookName);
	}

	static Transform FindDeep(Transform root, string childName)
	{
		foreach (Transform child in root)
		{
			if (child.name == childName)
				return child;
			Transform found = FindDeep(child, childName);
			if (found != null)
				return found;
		}
		return null;
	}
}
