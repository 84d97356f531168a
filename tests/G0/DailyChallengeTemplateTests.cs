using System.Collections.Generic;
using UnityEngine;
using Xunit;
using A = Stats.ActionType;
using Crop = WorldItemManager.CropTag;

public class DailyChallengeTemplateTests : G0Test
{
	static DailyChallengeTemplate T(A action, string text = "", DailyChallengeTemplate.DailyChallengeCondition c = 0)
	{
		var t = New<DailyChallengeTemplate>();
		(t.action, t.description, t.condition) = (action, text, c);
		return t;
	}

	[Fact]
	public void TodaysChallenges()
	{
		var r = New<CraftingRecipe>();
		(r.outItem.itm = New<CollectableItem>()).sprite = Blank<Sprite>("soup");
		r.outItem.itm.dispName = "Soup";
		r.Unlock();
		items.recipeGroups = new[] { new ItemLibrary.RecipeGroupEntry { group = Items.RecipeGroup.kettle, recipes = new[] { r } } };
		(WorldItemManager.I().playerHouse.repaired, WorldItemManager.I().playerHouse.buildingSize) = (true, 2);
		data.questLibrary.dailyChallenges = new[] { T(A.craftItem_specific, "Cook [item]"),
			T(A.winBattle, "", DailyChallengeTemplate.DailyChallengeCondition.houseIsUpgradeable), T(A.collectGleamySeed), T(A.earnedAnyBadge) };
		QuestManager.I().BeginDailyChallenges();
		var d = Assert.Single(QuestManager.I().dailyChallenges);
		Assert.Equal(("Cook Soup", r.outItem.itm.sprite), (d.template.Description(d), d.template.Icon(d.quest.SubQuests()[0])));
	}

	[Fact]
	public void BubblesproutsOnlyAfterPantsabear()
	{
		var (step, crops) = (new SubQuest(), new HashSet<Crop>());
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
