using UnityEngine;

/// <summary>
/// A scene's event as written (an arrival, a tutorial, a trail's quest): who takes part, what is said, the
/// cutscene it plays and the quest it gives.
/// </summary>
public class EventTemplate : ScriptableObject
{
	public SceneTag scene;
	public NPCName[] npcs = new NPCName[0];
	public DialogueGroup dialogue;
	public CutsceneTemplate cutscene;
	public QuestData questGiven;
}
