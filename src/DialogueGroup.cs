using System;
using System.Collections.Generic;

/// <summary>
/// A conversation as written: its nodes, in order, each said by someone or ending the tree.
/// </summary>
public class DialogueGroup : ReferenceableObject
{
	public enum NodeType
	{
		conversation,
		playerDialogue,
		endOfTree,
	}

	[Serializable]
	public class DialogueNode
	{
		public int id;
		public NodeType type;
		public NPCName speaker;
		public string text;
		/// <summary>
		/// The id of the node after this one; -1: the next in the list.
		/// </summary>
		public int next = -1;
		public bool dontLocalize;
		/// <summary>
		/// Not 0: a node left out (work in progress, hidden).
		/// </summary>
		public int wipOrHiddenOrSomething;
		[NonSerialized]
		public DialogueGroup groupIBelongTo;
	}

	public string locGroupName;
	public List<DialogueNode> nodes = new List<DialogueNode>();

	/// <summary>
	/// The node said after the one at index, or null at the end of the tree.
	/// </summary>
	public DialogueNode After(int index)
	{
		DialogueNode node = nodes[index];
		if (node.type == NodeType.endOfTree) return null;
		if (node.next >= 0)
			return nodes.Find(n => n.id == node.next);
		for (int i = index + 1; i < nodes.Count; i++)
		{
			if (nodes[i].wipOrHiddenOrSomething == 0)
				return nodes[i];
		}
		return null;
	}
}
