using System;
using UnityEngine;

namespace Badges
{
	/// <summary>
	/// Every badge, and the kind of reward that the sparkles earned with them buy (WishiesStore holds those).
	/// </summary>
	public class BadgeLibrary : ScriptableObject
	{
		public BadgeObject[] badges = new BadgeObject[0];

		/// <summary>
		/// Null while the game's data is not loaded (DataLibrary.Get is null then).
		/// </summary>
		public static BadgeLibrary Get()
		{
			DataLibrary data = DataLibrary.Get();
			return data != null ? data.badgeLibrary : null;
		}

		/// <summary>
		/// A reward bought with sparkles: once (or again and again if repeat), from a player level on, and only
		/// after the reward lockedBy_id (none when empty) has been bought.
		/// </summary>
		[Serializable]
		public class FlatReward_Sparkles
		{
			public string id = "";
			public Reward reward;
			public int cost;
			public int lockedUntilLevel;
			public string lockedBy_id = "";
			public bool repeat;
			/// <summary>
			/// What is said of a custom unlock, which has no item to describe.
			/// </summary>
			[TextArea]
			public string description;
			/// <summary>
			/// The mesh shown for a custom unlock.
			/// </summary>
			public Mesh overrideMesh;
			public float overrideMesh_sizeMultiplier = 1f;

			/// <summary>
			/// The item to describe: the item given, or what a recipe makes; null for a custom unlock.
			/// </summary>
			public CollectableItem Item()
			{
				if (reward == null)
					return null;
				switch (reward.rewardType)
				{
				case Reward.RewardType.item:
					return reward.item as CollectableItem;
				case Reward.RewardType.recipe:
					CraftingRecipe recipe = reward.item as CraftingRecipe;
					return recipe != null && recipe.outItem != null ? recipe.outItem.itm : null;
				default:
					return null;
				}
			}

			public OverallTag Tag()
			{
				if (reward != null && reward.rewardType == Reward.RewardType.customUnlock)
					return OverallTag.unlock;
				CollectableItem item = Item();
				return item != null ? item.overallTag : OverallTag.none;
			}

			public bool LvlUnlocked()
			{
				return ManagerSingleton<InventoryManager>.I().PlayerLevel >= lockedUntilLevel;
			}
		}
	}
}
