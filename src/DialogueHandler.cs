using UnityEngine;

/// <summary>
/// Runs conversations: each node in a bubble, moving on when the player confirms, the game in its dialogue state
/// meanwhile.
/// </summary>
public class DialogueHandler : ManagerSingleton<DialogueHandler>
{
	public enum ZoomType
	{
		none,
		zoomOnSpeaker,
	}

	public enum TravelMode
	{
		playerStay,
		playerWalkToSpeaker,
	}

	/// <summary>
	/// Said instead of the NPC's own talk at the next conversation with it.
	/// </summary>
	static DialogueGroup hijacked;

	DialogueGroup current;
	int currentIndex;
	NPCName talkingTo;

	public bool InDialogue => current != null;

	public static void HijackTalkyOrder(DialogueGroup group)
	{
		hijacked = group;
	}

	/// <summary>
	/// A conversation with the NPC that a cutscene starts: the hijacked dialogue, if one is set.
	/// </summary>
	public void BeginCutsceneDialogue(NPCName npc)
	{
		DialogueGroup group = hijacked;
		hijacked = null;
		if (group == null || group.nodes.Count == 0)
		{
			ServiceSingleton<GameManager>.I().GoToNormalState();
			return;
		}
		Begin(group, npc);
	}

	/// <summary>
	/// One line, not from any written dialogue.
	/// </summary>
	public void JustSpeak_String(NPCName speaker, string text, ZoomType zoom, TravelMode travel)
	{
		DialogueGroup line = ScriptableObject.CreateInstance<DialogueGroup>();
		line.nodes.Add(new DialogueGroup.DialogueNode { speaker = speaker, text = text, dontLocalize = true, type = DialogueGroup.NodeType.endOfTree });
		Begin(line, speaker);
	}

	void Begin(DialogueGroup group, NPCName npc)
	{
		current = group;
		talkingTo = npc;
		currentIndex = 0;
		for (int i = 0; i < group.nodes.Count; i++)
			group.nodes[i].groupIBelongTo = group;
		ServiceSingleton<GameManager>.I().TransitionState(GameManager.GameState.dialogue);
		// A befriendable NPC's friendship shows for as long as they talk.
		StaticNPCData data = npc == NPCName.nobody || npc == NPCName.playersOwnThoughts ? null : StaticNPCData.Get(npc);
		if (data != null && data.befriendable)
			UI_FriendshipHUD.TalkingToDailyNPC(npc, NPCStatus.Get(npc).friendshipPoints);
		Show();
	}

	void Show()
	{
		DialogueGroup.DialogueNode node = current.nodes[currentIndex];
		string text = DialogueHelper.CtrlModeSpecificReplacements(LocalizedLibrary.Dialogue(node));
		ManagerSingleton<UIManager>.I().GetPanel<UI_NewDialogueBubble>().Write(node.speaker, text);
	}

	/// <summary>
	/// The player has read the bubble: the next node, or the end.
	/// </summary>
	public void Continue()
	{
		if (current == null) return;
		DialogueGroup.DialogueNode next = current.After(currentIndex);
		if (next != null)
		{
			currentIndex = current.nodes.IndexOf(next);
			Show();
			return;
		}
		current = null;
		if (UI_NewDialogueBubble.instance != null)
			UI_NewDialogueBubble.instance.BeginClose();
		if (talkingTo != NPCName.nobody && talkingTo != NPCName.playersOwnThoughts)
		{
			NPCStatus.Get(talkingTo).met = true;
			ManagerSingleton<Stats.Statistics>.I().Log(Stats.ActionType.talkedToNPC_specific, 1, null, (int)talkingTo);
		}
		ServiceSingleton<GameManager>.I().GoToNormalState();
	}
}
