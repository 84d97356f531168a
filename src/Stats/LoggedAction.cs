using System;

namespace Stats
{
	/// <summary>
	/// One kind of action logged since the player last slept: its type, the item or number it concerns (details holds
	/// a crop tag, an NPC or a badge tag, as the action type says) and how many times it happened.
	/// </summary>
	[Serializable]
	public class LoggedAction
	{
		public ActionType actionType;
		public CollectableItem item;
		public int details;
		public int number;
	}
}
