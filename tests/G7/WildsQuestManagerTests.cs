using System.Linq;
using GameplayEntities;
using UnityEngine;
using Xunit;
using static Xunit.Assert;
using static WildlandsChallenge.WildlandsChallengeType;

public class WildsQuestManagerTests : G7Legacy
{
	WildlandsPlant_Interactor[] open, fishing;

	WildsQuestManager Manager(int target, int[] done = null, WildlandsChallenge.WildlandsChallengeType type = waterPlants)
	{
		var lib = Lib<WildlandsSystemLibrary>();
		lib.fishingAreaUnlockLevel = lib.nurnyAreaUnlockLevel = 6;
		QuestManager.I().wildlandsC = new WildlandsChallenge { wildlandsChallengeType = type, targetAmount = target, completedIndexes = done };
		var m = Make<WildsQuestManager>(c =>
		{
			open = (c.waterablePlants = Plants(c, 3)).Concat(c.waterablePlantsSpicyArea = Plants(c, 2)).ToArray();
			c.waterablePlantsFishingArea = c.waterablePlantsNurnyArea = fishing = Plants(c, 2);
		});
		Frames(1);
		return m;
	}

	static WildlandsPlant_Interactor[] Plants(Component root, int n) => Enumerable.Range(0, n).Select(i =>
	{
		var plant = Add<WildlandsPlant_Interactor>(root.transform, "plant" + root.transform.childCount);
		plant.healthyModel = plant.wiltedModel = Add<Transform>(plant, "model").gameObject;
		return plant;
	}).ToArray();

	static int Wilted(WildlandsPlant_Interactor[] plants) => plants.Count(p => p.CanBeInteractedWith());

	[Fact]
	public void WiltsTheTarget_FromOpenAreas()
	{
		Manager(4);
		Equal("4,0", Wilted(open) + "," + Wilted(fishing));
		Manager(2, null, giveSeed);
		Equal(0, Wilted(open));
		Manager(9);
		Equal(5, Wilted(open));
	}

	[Fact]
	public void AWateredPlant_IsSaved()
	{
		var m = Manager(4);
		int place = System.Array.FindIndex(open, p => p.CanBeInteractedWith());
		m.PlantWatered(open[place]);
		m.PlantWatered(fishing[0]);
		Single(QuestManager.I().wildlandsC.completedIndexes);
		Manager(4, QuestManager.I().wildlandsC.completedIndexes);
		Equal(3, Wilted(open));
		False(open[place].CanBeInteractedWith());
	}
}
