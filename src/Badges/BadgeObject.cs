using UnityEngine;

namespace Badges
{
	/// <summary>
	/// One badge: what it looks like, and what earns it: doing its action amount times in all (Statistics'
	/// totals). Earning it gives sparkles (zowies).
	/// </summary>
	[CreateAssetMenu(fileName = "Badge", menuName = "Scriptable/New Badge")]
	public class BadgeObject : ScriptableObject
	{
		public BadgeTag tag;
		public string visualName;
		[TextArea]
		public string description;
		public Sprite graphic;

		public Stats.ActionType action;
		public int amount = 1;
		public int sparkles;

		public string visualName_obj => TextObject.Create("Badges/name_" + tag, visualName).ToString();
		public string description_obj => TextObject.Create("Badges/desc_" + tag, description).ToString();

		/// <summary>
		/// The badge of a tag in BadgeLibrary; null when it has none.
		/// </summary>
		public static BadgeObject Get(BadgeTag tag)
		{
			BadgeObject[] all = BadgeLibrary.Get().badges;
			for (int i = 0; i < all.Length; i++)
			{
				if (all[i] != null && all[i].tag == tag)
					return all[i];
			}
			return null;
		}

		/// <summary>
		/// How far the player is towards it, capped at amount.
		/// </summary>
		public int Progress()
		{
			return Mathf.Min(ManagerSingleton<Stats.Statistics>.I().GetCountOfAction(action), amount);
		}
	}
}
