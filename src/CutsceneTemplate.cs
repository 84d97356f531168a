/*
 * Holds the authored setup for one cutscene as a Unity asset. It covers the dialogue group, a
 * hooks object, camera settings, the actors and the hook each starts at, and up to two named
 * pre-dialogue routines with string parameters. It also sets fade and clearing flags for the
 * beginning and end, end wait times, and an optional cutscene to chain after this one.
 */
using System.Collections.Generic;
using UnityEngine;
using Carrot;
using LaundryBear.Utilities;

[CreateAssetMenu]
public class CutsceneTemplate : ScriptableObject
{
	public DialogueGroup dialogueGroup;
	public GameObject hooks;
	public CameraSetting camA;
	public CameraSetting camIfPlayerTalking;
	public Actor[] actors;
	public CameraSetting[] cameras;
	public string preDialogueRoutine = "";
	public string[] preDialogueRoutine_parameters;
	public string preDialogueRoutine2 = "";
	public string[] preDialogueRoutine2_parameters;
	public float header_beginning;
	public bool preWarmCam;
	[Tooltip("Will use this camera setting instead of the first dialog node")]
	public CameraSetting preWarmCamOverride;
	[Tooltip("Will focus the camera on this target instead of the first dialog node")]
	public string preWarmCamOverrideTarget;
	public bool fo_beginning;
	public bool fi_beginning;

	public MusicTag music;
	public bool clearScene;
	public bool clearCans;
	public bool clearWildOoblets;

	public NPCName firstPersonToTalk;

	public float header_end;

	public bool fo_end;
	public bool fi_end;
	public bool resetEveryoneAtEnd;
	public bool transitionToNormalState;
	public float endWaits_0 = 1f;
	public float endWaits_1 = 1f;
	public CutsceneTemplate chainedCutscene;

	[System.Serializable]
	public class Actor
	{
		public NPCName npc;
		public string startAtHook;
	}
	/// <summary>
	/// Returns the npc of each entry in actors, in array order. Duplicate actors give duplicate
	/// names, and an empty actors array gives an empty list.
	/// </summary>
	public List<NPCName> InvolvedNPCs ()
	{
		List<NPCName> res = new List<NPCName>();
		
		for(int i = 0; i < actors.Length; i++)
		{
			res.Add(actors[i].npc);
		}
		
		return res;
	}
}
