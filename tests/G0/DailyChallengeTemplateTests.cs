using System.Collections.Generic;
using Xunit;
using Crop = WorldItemManager.CropTag;

public class DailyChallengeTemplateTests : G0Test
{
	[Fact]
	public void TodaysChallenges_OnlyThosePossible()
	{
		CraftingRecipe tea = ItemLibrary.Get().allRecipes[1];
		tea.Unlock();
		(WorldItemManager.I().playerHouse.repaired, WorldItemManager.I().playerHouse.buildingSize) = (true, 2);
		QuestManager.I().BeginDailyChallenges();
		var d = Assert.Single(QuestManager.I().dailyChallenges);
		Assert.Equal(("Cook Sweet Tea", tea.outItem.itm.sprite), (d.template.Description(d), d.template.Icon(d.quest.SubQuests()[0])));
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
