/*
 * Tests how the wilds quest manager wilts plants for a challenge and keeps watered ones saved.
 * Manager sets wildlands level 1 and stores a challenge with a target and optional completed
 * indexes. It then builds a manager whose plain and spicy plants form the open group and whose
 * fishing and nurny plants form the closed group. Wilted counts the plants that can currently be
 * interacted with.
 */
using GameplayEntities;
using System.Linq;
using UnityEngine;
using Xunit;
using static WildlandsChallenge.WildlandsChallengeType;
using static Xunit.Assert;

public class WildsQuestManagerTests : SceneObjectTest
{
	/// <summary>
	/// Plants from the most recent Manager call, split into open and closed groups.
	/// </summary>
	WildlandsPlant_Interactor[] open, closed;

	WildsQuestManager Manager(int target, int[] done = null, WildlandsChallenge.WildlandsChallengeType type = waterPlants)
	{
		WorldManager.I().wildlandsLevel = 1;
		QuestManager.I().wildlandsC = new WildlandsChallenge { wildlandsChallengeType = type, targetAmount = target, completedIndexes = done };
		var m = SceneObject<WildsQuestManager>(c =>
		{
			open = (c.waterablePlants = Plants(c, 3)).Concat(c.waterablePlantsSpicyArea = Plants(c, 2)).ToArray();
			closed = (c.waterablePlantsFishingArea = Plants(c, 2)).Concat(c.waterablePlantsNurnyArea = Plants(c, 1)).ToArray();
		});
		Frames(1);
		return m;
	}

	static WildlandsPlant_Interactor[] Plants(Component root, int n) => Enumerable.Range(0, n).Select(i =>
	{
		var plant = Child(root, "plant" + root.transform.childCount).gameObject.AddComponent<WildlandsPlant_Interactor>();
		plant.healthyModel = plant.wiltedModel = Child(plant, "model").gameObject;
		return plant;
	}).ToArray();

	static int Wilted(WildlandsPlant_Interactor[] plants) => plants.Count(p => p.CanBeInteractedWith());

	[Fact]
	public void WiltsTheTarget_FromOpenAreas()
	{
		Manager(4);
		// With a target of 4, four open plants wilt and none in closed areas; a giveSeed challenge
		// wilts none.
		Equal("4,0", Wilted(open) + "," + Wilted(closed));
		Manager(2, null, giveSeed);
		Equal(0, Wilted(open));
	}

	[Fact]
	public void AWateredPlant_IsSaved()
	{
		var m = Manager(4);
		int place = System.Array.FindIndex(open, p => p.CanBeInteractedWith());
		m.PlantWatered(open[place]);
		m.PlantWatered(closed[0]);
		// Of the two watering calls, only one index is recorded.
		Single(QuestManager.I().wildlandsC.completedIndexes);
		// Rebuilding with the saved indexes leaves the watered plant healthy, so only three open
		// plants wilt.
		Manager(4, QuestManager.I().wildlandsC.completedIndexes);
		Equal(3, Wilted(open));
		False(open[place].CanBeInteractedWith());
	}
}
