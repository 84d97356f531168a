/*
 * Exercises the town reconstitooter machine. Button 0 first has no action, then offers its town
 * project, then opens its panel. Button 1 feeds held cans into the queue that RegionData keeps
 * under the machine's identifier.
 */
using TownProjects;
using UnityEngine;
using Xunit;
using static Xunit.Assert;

public class NewReconstitooterTests : SpawnedPlayerTest
{
	readonly NewReconstitooter machine;
	readonly CollectableItem can;

	public NewReconstitooterTests()
	{
		can = Item("TrashItem");
		machine = Build<NewReconstitooter>(m =>
		{
			// This identifier is the key that RegionData.ReconstitooterData.Get("town") reads back
			// in both tests.
			m.identifier = "town";
			m.top = m.playerHook = m.transform;
			m.bouncyAnimate = m.gameObject.AddComponent<SinScaleAnimate>();
		});
	}

	[Fact]
	public void Btn0OffersTaskThenOpens_Btn1DepositsACan()
	{
		var task = TownProjectState.Get(TownProjectTag.reconstitooterNew);
		False(Use(machine, 0).HasAction());
		task.Status = TownProjectStatus.available;
		TownProjectState.Get(TownProjectTag.houseFixUp0).Status = TownProjectStatus.done;
		Use(machine, 0);
		Equal("Build the reconstitooter", UI_TinstleTaskInitiate.instance.tpheader.text);
		Click("UIManager/UI/UI_TinstleTaskInitiate/buttons/yes");
		Equal(TownProjectStatus.active, task.Status);
		Use(machine, 0);
		// Five frames are too few for the panel to appear; by eleven frames it is open.
		Frames(5);
		Gone(UI_NewReconstitooter.instance);
		Frames(6);
		Same(machine, UI_NewReconstitooter.instance.machine);
		Equal("0/10", UI_NewReconstitooter.instance.queueText.text);
		Press("Cancel");
		Gone(UI_NewReconstitooter.instance);
		Equal(GameManager.GameState.normal, State());
		var held = new InventoryCell(can, 3);
		Use(machine, 1, held);
		var recon = RegionData.ReconstitooterData.Get("town");
		Single(recon.processingItems);
		// Nine more entries after the first fill the ten-slot queue shown as 0/10. The next
		// deposit is refused, and the held stack, already down from 3 to 2, keeps its 2.
		for (int i = 1; i < 10; i++) recon.AddItem(can, 5);
		Use(machine, 1, held);
		Equal(2, held.amt);
		Equal("The reconstitooter is full!", ErrorShown());
	}

	[Fact]
	public void WorkingItAnimatesSoundsAndShowsHud()
	{
		var recon = RegionData.ReconstitooterData.Get("town");
		recon.AddItem(can, 5);
		Frames(1);
		True(machine.bouncyAnimate.enabled);
		recon.Process(5);
		Contains("reconstitootDing", Played());
		Frames(1);
		False(machine.bouncyAnimate.enabled);
		Equal("5", UI_ReconstitooterHUD.instance.slurryNum.text);
	}
}
