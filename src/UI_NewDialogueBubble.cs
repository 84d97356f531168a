using TMPro;
using UnityEngine;

/// <summary>
/// The speech bubble of a conversation: who speaks and what; confirming moves the conversation on.
/// </summary>
public class UI_NewDialogueBubble : UI_Panel, IRecordInstance
{
	public static UI_NewDialogueBubble instance;

	public ContainedText text;
	public ContainedText npcName_container;
	public TMP_Text[] npcName;

	public void RecordInstance()
	{
		instance = this;
	}

	/// <summary>
	/// Writes the NPC's name in the name plate (each text of it); no one, or the player's own thoughts, hide it.
	/// </summary>
	public static void DrawNPCName(NPCName npc, ContainedText container, TMP_Text[] texts)
	{
		bool show = npc != NPCName.nobody && npc != NPCName.playersOwnThoughts;
		container.gameObject.SetActive(show);
		if (!show) return;
		string n = StaticNPCData.Get(npc).npcName_obj;
		container.SetText(n);
		for (int i = 0; i < texts.Length; i++)
			texts[i].text = n;
	}

	public void Write(NPCName speaker, string line)
	{
		DrawNPCName(speaker, npcName_container, npcName);
		text.SetText(line);
	}

	void Update()
	{
		if (closing || opening) return;
		InputController.GetInputObjects(out InputController input, out Rewired.Player player);
		if (input.ConfirmButton(player))
			ManagerSingleton<DialogueHandler>.I().Continue();
	}
}
