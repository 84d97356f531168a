/*
 * Records a researched gleamy bee, marks the new reconstitooter project done, and puts a
 * reconstitooter identified as "town" in front of the player. Ten trash items are fed in and time
 * passes, then the test saves, loads and checks the machine's slurry, queue and progress and the
 * research record.
 */
using TownProjects;
using UnityEngine;
using Xunit;
using Rarity = OobletSpeciesData.SpeciesVariation.Rarity;

/// <summary>What a save keeps of the reconstitooters and of Rugnolia's research.</summary>
public class SaveWorldTests : GameTest
{
    [Fact]
    public void ASave_KeepsTheReconstitootersQueueAndSlurry_AndRugnoliasResearch()
    {
        InPlay();
        new GameObject("Main Camera", typeof(Camera), typeof(CameraLerp)) { tag = "MainCamera" };
        WorldManager.I().rugnoliasResearch.Add(new WorldManager.ResearchOoblet { species = OobletSpecies.bee, rarity = Rarity.gleamy });
        TownProjectState.Get(TownProjectTag.reconstitooterNew).Status = TownProjectStatus.done;
        Ahead<NewReconstitooter>(m => (m.identifier, m.top) = ("town", m.transform));
        InventoryManager.I().SelectedHotbarItem().SetItemAndQuantity(Item("TrashItem"), 10);
        Frames(35, 1f);
        for (int i = 0; i < 10; i++) Press("Context2");
        SavedAndLoadedBack(30);

        var recon = RegionData.ReconstitooterData.Get("town");
        Assert.True(recon != null && recon.slurry > 0 && recon.processingItems.Count > 0 && recon.currentItem_progress > 0);
        // Slurry plus five per queued item must total 50. Each trash item therefore counts as five
        // units, whether it is already slurry or still queued, and ten items times five gives 50.
        Assert.Equal((50, "TrashItem"), (recon.slurry + 5 * recon.processingItems.Count, recon.processingItems[0].item?.name));
        Assert.True(WorldManager.ResearchOoblet.OobletHasBeenResearched(OobletSpecies.bee, Rarity.gleamy));
    }
}
