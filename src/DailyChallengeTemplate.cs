/*
 * Describes one kind of daily challenge: the tracked stat action, a game-state condition, count
 * and difficulty data, and a description template. ConditionsMet and IsPossible decide whether the
 * template can be offered. The static Customize methods fill a subquest with a random NPC, crafted
 * item or crop. Icon and Description then read those subquest fields back to fill in the sprite
 * and the placeholders in the description.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

public class DailyChallengeTemplate : ReferenceableObject
{
	public Sprite icon;
	public Stats.ActionType action;
	public DailyChallengeCondition condition;
	public int[] numberOfTimes;
	public List<int> difficulty;
	[Header ("description")]
	public string description;
	public string notes;
	[Header ("todo:")]
	public todot todo2;
	public int likelyhoodFudge = 1;

	public enum DailyChallengeCondition
	{
		none,
		hankerbotActivated,
		anNPCHasBeenMet,
		houseIsUpgradeable,
		friendshipSystemActive,
		aClubhouseIsOpen,
		plennysIsActive,
	}

	public enum todot
	{
		notDone,
		doLater,
		done,
		maybeDone,
	}

	/// <summary>
	/// Builds a text object keyed by "UI_Quests/dailyChallengeDescription_" plus referenceUUID,
	/// with description passed as its text, and converts it to a string on every read.
	/// </summary>
	public string description_obj {
		get {
			return TextObject.Create ("UI_Quests/dailyChallengeDescription_" + referenceUUID, description, "").ToString ();
		}
	}

	/// <summary>
	/// Checks cases in a fixed order: crafted item sprite, crop sprite, then NPC portrait. The
	/// portrait is used only when npcTag differs from the enum's default value; otherwise
	/// talkedToNPC_specific falls through to the template icon. The graphics library fallback
	/// sprite is used when icon is null.
	/// </summary>
	public Sprite Icon (SubQuest quest)
	{
		switch (action) {
		case Stats.ActionType.craftItem_specific:
			return quest.item.sprite;
		case Stats.ActionType.plantedSeed_specific:
			return FullItemLibrary.Get ().GetCropItem (quest.cropTag).sprite;
		}
		if (action == Stats.ActionType.talkedToNPC_specific && quest.npcTag != default (NPCName))
			return StaticNPCData.Get (quest.npcTag).portrait;
		if (icon != null)
			return icon;
		return GraphicsLibrary.Get ().fallbackSprite;
	}

	/// <summary>
	/// Expects the challenge's quest to have at least one subquest and reads only the first. The
	/// placeholder to replace is chosen by that subquest's statActionIfApplicable, not by this
	/// template's action. For example, craftItem_specific swaps "[item]" for the item's display
	/// name.
	/// </summary>
	public string Description (QuestManager.DailyChallenge d)
	{
		SubQuest subQuest = d.quest.SubQuests () [0];
		Stats.ActionType statAction = subQuest.statActionIfApplicable;
		switch (statAction) {
		case Stats.ActionType.craftItem_specific:
			return description_obj.Replace ("[item]", subQuest.item.DisplayName (false));
		case Stats.ActionType.plantedSeed_specific:
			return description_obj.Replace ("[crop]", FullItemLibrary.Get ().GetCropItem (subQuest.cropTag).DisplayName (false));
		}
		if (statAction == Stats.ActionType.talkedToNPC_specific && subQuest.npcTag != default (NPCName))
			return description_obj.Replace ("[npc]", StaticNPCData.Get (subQuest.npcTag).npcName_obj);
		return description_obj;
	}

	/// <summary>
	/// houseIsUpgradeable holds only while decorating is enabled and the player house buildingSize
	/// is 1 or less. none and any unlisted value pass.
	/// </summary>
	internal bool ConditionsMet ()
	{
		switch (condition) {
		case DailyChallengeCondition.hankerbotActivated:
			return SystemToggle.HankerbotIsRunning ();
		case DailyChallengeCondition.anNPCHasBeenMet:
			return NPCLibrary.Get ().GetBefriendableNPCs (true).Count >= 1;
		case DailyChallengeCondition.houseIsUpgradeable:
			return SystemToggle.CanDecorate () && !(ManagerSingleton<WorldItemManager>.I ().playerHouse.buildingSize > 1);
		case DailyChallengeCondition.friendshipSystemActive:
			return SystemToggle.Friendship ();
		case DailyChallengeCondition.aClubhouseIsOpen:
			return SystemToggle.HowManyClubhousesAreOpen () >= 1;
		case DailyChallengeCondition.plennysIsActive:
			return SystemToggle.PlennysIsActive ();
		default:
			return true;
		}
	}

	/// <summary>
	/// Random.Range with ints excludes its upper bound, so each befriendable NPC at index 0 to
	/// Count-1 is equally likely. The list must not be empty, or indexing it throws.
	/// </summary>
	public static void CustomizeSubquest_AnyBefriendableNPC (SubQuest sq)
	{
		List<NPCName> npcs = NPCLibrary.Get ().GetBefriendableNPCs (true);
		sq.npcTag = npcs [Random.Range (0, npcs.Count)];
	}

	/// <summary>
	/// Hotplate recipes come first, then kettle recipes, in one list. Each recipe is equally
	/// likely, so with 6 hotplate and 4 kettle recipes a kettle result has a 4 in 10 chance. The
	/// subquest gets the recipe's output item.
	/// </summary>
	public static void CustomizeSubquest_AnyCraftableItem (SubQuest sq)
	{
		CraftingRecipe[] hotplateRecipes = ItemLibrary.Get ().GetRecipeGroup (Items.RecipeGroup.hotplate, true);
		CraftingRecipe[] kettleRecipes = ItemLibrary.Get ().GetRecipeGroup (Items.RecipeGroup.kettle, true);
		List<CraftingRecipe> recipes = new List<CraftingRecipe> ();
		for (int i = 0; i < hotplateRecipes.Length; i++)
			recipes.Add (hotplateRecipes [i]);
		for (int i = 0; i < kettleRecipes.Length; i++)
			recipes.Add (kettleRecipes [i]);
		sq.item = recipes [Random.Range (0, recipes.Count)].outItem.itm;
	}

	/// <summary>
	/// Nine crops are always offered; bubblesprouts joins as a tenth only after Pantsabear Hill has
	/// been visited. Each crop's chance therefore drops from 1 in 9 to 1 in 10.
	/// </summary>
	public static void CustomizeSubquest_AnyPlantableSeed (SubQuest sq)
	{
		List<WorldItemManager.CropTag> crops = new List<WorldItemManager.CropTag> ();
		crops.Add (WorldItemManager.CropTag.sweetiebeetie);
		crops.Add (WorldItemManager.CropTag.caroot);
		crops.Add (WorldItemManager.CropTag.muz);
		crops.Add (WorldItemManager.CropTag.clothplant);
		crops.Add (WorldItemManager.CropTag.pompadoot);
		crops.Add (WorldItemManager.CropTag.flooti);
		crops.Add (WorldItemManager.CropTag.lopauliflower);
		crops.Add (WorldItemManager.CropTag.springbean);
		crops.Add (WorldItemManager.CropTag.zinooka);
		if (WildlandsChallenge.VisitedPantsabearHill ())
			crops.Add (WorldItemManager.CropTag.bubblesprouts);
		sq.cropTag = crops [Random.Range (0, crops.Count)];
	}

	/// <summary>
	/// Answers whether the action can still be done now. The outer try logs any exception and
	/// reports false, and actions without a case count as possible. scanOoblet needs an appropriate
	/// ooblet not yet researched in all rarities. collectGleamySeed also passes once Portforward
	/// has been visited, whatever today's ooblets are.
	/// </summary>
	public bool IsPossible ()
	{
		try {
			switch (action) {
			case Stats.ActionType.scanOoblet:
				return OobletLibrary.Get ().AppropriateOoblets ().Any (x => !WorldManager.ResearchOoblet.OobletHasBeenResearched_AllRarities (x));
			case Stats.ActionType.earnedAnyBadge:
				return Badges.BadgeLibrary.Get ().badges.Any (x => !ManagerSingleton<Badges.BadgeManager>.I ().BadgeIsGot (x.tag));
			case Stats.ActionType.tinstleTaskCompleted:
				return ManagerSingleton<WorldManager>.I ().townProjects.Any (x => x.IsActive () || x.status == TownProjects.TownProjectStatus.doneTimer || x.status == TownProjects.TownProjectStatus.custom);
			case Stats.ActionType.buyClothing:
				try {
					if (ManagerSingleton<ShopManager>.I ().clothingShop.availableItems.Any (x => x.item is WearableItem && !ManagerSingleton<InventoryManager>.I ().clothingInventory.Contains (x.item as WearableItem)))
						return true;
				} catch (Exception e) {
					Debug.LogError (e);
					return false;
				}
				return false;
			case Stats.ActionType.collectUncommonSeed:
				return ManagerSingleton<WorldManager>.I ().GetTodaysOoblets ().Any (x => x.rarity == OobletSpeciesData.SpeciesVariation.Rarity.unusual);
			case Stats.ActionType.collectGleamySeed:
				return ManagerSingleton<WorldManager>.I ().GetTodaysOoblets ().Any (x => x.rarity == OobletSpeciesData.SpeciesVariation.Rarity.gleamy) || WildlandsChallenge.VisitedPortforward ();
			case Stats.ActionType.assembleARecipe:
				return ManagerSingleton<InventoryManager>.I ().GetUnlearnedPartialRecipe () != null;
			default:
				return true;
			}
		} catch (Exception e) {
			Debug.LogError (e);
			return false;
		}
	}
}
