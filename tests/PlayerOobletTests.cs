/*
 * Exercises a PlayerOoblet with a spawned player: its slot in the save, its instancing as a
 * follower or a home buddy, and what Tick does with accessories it cannot wear.
 */
using Xunit;
using static Xunit.Assert;

public class PlayerOobletTests : SpawnedPlayerTest
{
	[Fact]
	public void SavedOnce_SpawnsFollowingOrAtHome()
	{
		var po = OobletManager.I().MakePlayerOoblet_Existing(Ooblet("Pip"));
		var saver = OobSave.NewSaveManager.I();
		saver.SaveGame();
		// Calling GetSaved twice after SaveGame must give the same index, and the saved entry must
		// share the ooblet's stats object.
		int at = saver.GetSaved(po);
		Equal(at, saver.GetSaved(po));
		Same(po.stats, saver.SD().listOfPlayerOoblet[at].stats);
		Same(po.InstanceAsFollowBaby(player.transform), po.FollowBaby());
		po.InstanceAsHomeBuddy(player.transform);
		True(po.AtHome() && po.OC().GetComponent<HomeBuddy>());
	}

	[Fact]
	public void Tick_TakesOffWhatItCannotWear()
	{
		var wand = Item<OobletAccessory>("StarWand");
		var pip = new PlayerOoblet(Ooblet("Pip", OobletSpecies.chickadingding));
		pip.stats.accessories.Add(wand);
		// homeBuddiesInScene starts at 2 so that Tick can be seen resetting it to 0.
		HomeBuddy.homeBuddiesInScene = 2;
		pip.Tick(1);
		Empty(pip.stats.accessories);
		True(Inv().HasItem(wand));
		Equal(0, HomeBuddy.homeBuddiesInScene);
	}
}
