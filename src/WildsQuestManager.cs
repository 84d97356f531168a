/*
 * Sets up a water-plants challenge when the scene starts. The plants of each unlocked area are
 * added to the base set, the list is shuffled by a Random seeded from the challenge's questSeed,
 * and the first targetAmount plants not yet completed are wilted. PlantWatered stores a plant's
 * index in that shuffled order in completedIndexes. With the same seed and plant set, later loads
 * rebuild the same order, so plants already watered stay unwilted.
 */
using System.Collections.Generic;
using GameplayEntities;

using System.Linq;
using System;
using UnityEngine;

public class WildsQuestManager : MonoBehaviour
{
    public WildlandsPlant_Interactor[] waterablePlants;
    public WildlandsPlant_Interactor[] waterablePlantsSpicyArea;
    public WildlandsPlant_Interactor[] waterablePlantsFishingArea;
    public WildlandsPlant_Interactor[] waterablePlantsNurnyArea;
    WildlandsPlant_Interactor[] shuffledPlants;

    WildlandsChallenge gottenQuest;
    WildlandsController wildlandsController;

    public void Start()
    {
        gottenQuest = ManagerSingleton<QuestManager>.I().wildlandsC;
        if (WildlandsChallenge.NoChallenge()) return;

        //setup randomness from seed
        System.Random rng = new System.Random(gottenQuest.questSeed);


        wildlandsController = FindObjectOfType<WildlandsController>();

        if (gottenQuest.wildlandsChallengeType == WildlandsChallenge.WildlandsChallengeType.waterPlants)
        {
            var availablePlants = waterablePlants;

            // Uses the same unlock rule as WildlandsController: the stored level plus one against
            // the unlock level.
            if(ManagerSingleton<WorldManager>.I().wildlandsLevel+1 >= WildlandsSystemLibrary.Get().spicyAreaUnlockLevel)
            {
                availablePlants = availablePlants.Concat(waterablePlantsSpicyArea).ToArray();
            }
            if (ManagerSingleton<WorldManager>.I().wildlandsLevel + 1 >= WildlandsSystemLibrary.Get().fishingAreaUnlockLevel)
            {
                availablePlants = availablePlants.Concat(waterablePlantsFishingArea).ToArray();
            }
            if (ManagerSingleton<WorldManager>.I().wildlandsLevel + 1 >= WildlandsSystemLibrary.Get().nurnyAreaUnlockLevel)
            {
                availablePlants = availablePlants.Concat(waterablePlantsNurnyArea).ToArray();
            }

            // Too few plants is only logged; the loop below stops at the end of the array.
            if (availablePlants.Length < gottenQuest.targetAmount)
            {
                Debug.LogError("Trying to enable more plants than are setup!");
            }

            // The keys come from rng in sequence, so a given seed and plant list always shuffle
            // the same way.
            shuffledPlants = availablePlants.OrderBy(x => rng.Next()).ToArray();
            // Only the first targetAmount shuffled plants are wilted (all of them when there are
            // fewer), leaving out indexes already done.
            for (int i = 0; i < gottenQuest.targetAmount && i < shuffledPlants.Length; i++)
            {
                if (gottenQuest.completedIndexes==null||!gottenQuest.completedIndexes.Contains(i)) shuffledPlants[i].SetWilted(this);
            }
        }
    }

    /// <summary>
    /// Finds the plant in the shuffled order and appends its index, copying the array into a list
    /// and back. A plant not in that order is only logged, so its watering is not saved.
    /// </summary>
    public void PlantWatered(WildlandsPlant_Interactor plantScript)
    {
        for (int i = 0; i < shuffledPlants.Length; i++)
        {
            if(shuffledPlants[i] == plantScript)
            {
                var tempList = new List<int>();
                if (gottenQuest.completedIndexes != null) tempList = new List<int>(gottenQuest.completedIndexes);
                tempList.Add(i);
                gottenQuest.completedIndexes = tempList.ToArray();
                return;
            }
        }
        Debug.Log("Watered plant wasn't in the WildsQuestManager! Watering not saved");
    }
}
