/*
 * Checks that daily challenges are drawn only from what the game state allows, and that seed
 * challenges leave out bubblesprouts until the Pantsabear Hill arrival.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using Crop = WorldItemManager.CropTag;

public class DailyChallengeTemplateTests : ScenePathTest
{
	[Fact]
	public void TodaysChallenges_OnlyThosePossible()
	{
		CraftingRecipe tea = ItemLibrary.Get().allRecipes[1];
		tea.Unlock();
		(WorldItemManager.I().playerHouse.repaired, WorldItemManager.I().playerHouse.buildingSize) = (true, 2);
		QuestManager.I().BeginDailyChallenges();
		var today = QuestManager.I().dailyChallenges;
		// The descriptions are sorted so the draw order does not matter. With tea known and the
		// house repaired, the two challenges are cooking tea and earning a badge.
		Assert.Equal(new[] { "Cook Sweet Tea", "Earn a badge" }, today.ConvertAll(d => d.template.Description(d)).OrderBy(t => t));
		var cook = today.Find(d => d.template.action == Stats.ActionType.craftItem_specific);
		Assert.Equal(tea.outItem.itm.sprite, cook.template.Icon(cook.quest.SubQuests()[0]));
		// With every badge got, none is left to earn.
		Badges.BadgeManager.I().gotBadges.AddRange(System.Array.ConvertAll(Badges.BadgeLibrary.Get().badges, b => b.tag));
		QuestManager.I().BeginDailyChallenges();
		Assert.Equal(Stats.ActionType.craftItem_specific, Assert.Single(QuestManager.I().dailyChallenges).template.action);
	}

	[Fact]
	public void BubblesproutsOnlyAfterPantsabear()
	{
		var (step, crops) = (new SubQuest(), new HashSet<Crop>());
		// Four hundred draws: the first 200 find nine crops but no bubblesprouts, and after the
		// arrival the remaining draws include them.
		for (int i = 0; i < 400; i++)
		{
			if (i == 200)
			{
				Assert.Equal((9, false), (crops.Count, crops.Contains(Crop.bubblesprouts)));
				QuestManager.I().pantsabearHill_state = EventChain_PantsabearHill.EventState.arrived;
			}
			DailyChallengeTemplate.CustomizeSubquest_AnyPlantableSeed(step);
			crops.Add(step.cropTag);
		}
		Assert.Contains(Crop.bubblesprouts, crops);
	}
}
