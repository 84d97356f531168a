using Xunit;
using static Xunit.Assert;

public class PlayerOobletTests : G2OldTest
{
	[Fact]
	public void SavedOnce_SpawnsFollowingOrAtHome()
	{
		var po = new PlayerOoblet(Ooblet("Pip"));
		var saver = OobSave.NewSaveManager.I();
		Set(saver, "data", new OobSave.NewSaveManager.AllSaveableData());
		Equal(1, saver.GetSaved(po));
		Equal(1, saver.GetSaved(po));
		Same(po.stats, saver.SD().listOfPlayerOoblet[1].stats);
		Same(po.InstanceAsFollowBaby(player.transform), po.FollowBaby());
		po.InstanceAsHomeBuddy(player.transform);
		True(po.AtHome() && po.OC().GetComponent<HomeBuddy>());
	}

	[Fact]
	public void Tick_TakesOffWhatItCannotWear()
	{
		var wand = Item<OobletAccessory>("wand");
		var pip = new PlayerOoblet(Ooblet("Pip"));
		pip.stats.accessories.Add(wand);
		Species().noHands = true;
		HomeBuddy.homeBuddiesInScene = 2;
		pip.Tick(1);
		Empty(pip.stats.accessories);
		True(Inv().HasItem(wand));
		Equal(0, HomeBuddy.homeBuddiesInScene);
	}
}
