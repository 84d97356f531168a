/*
 * Runs a reconstitooter from a task not yet available, through empty pockets, to two cans turned
 * into prizes one Select at a time, then Cancel.
 */
using TownProjects;
using UnityEngine;
using Xunit;
using static Xunit.Assert;

public class ReconstitooterTests : SpawnedPlayerTest
{
	[Fact]
	public void ConfirmsTurnCansIntoPrizes_TillCancel()
	{
		var can = Item("TrashItem");
		var machine = new GameObject("machine").AddComponent<Reconstitooter>();
		machine.playerHook = machine.pickupHook = machine.transform;
		var task = TownProjectState.Get(TownProjectTag.legacy_cleanupTrash);
		task.Status = TownProjectStatus.not_yet_available;
		// While the cleanup task is not_yet_available the machine offers no action; once the task
		// is active, the first use marks it activeSeen.
		False(Use(machine, 0).HasAction());
		task.Status = TownProjectStatus.active;
		Use(machine, 0);
		Equal(TownProjectStatus.activeSeen, task.Status);
		Frames(30);
		Use(machine, 0);
		Equal("You don't have any Mystery Cans to reconstitoot", InfoShown());
		UI_InfoDialog.instance.End();
		Inv().Add(can, 2);
		Use(machine, 0);
		Frames(12);
		// The tooltip counts the 2 cans held.
		Equal("2", UI_ReconstitootTooltip.instance.text.text);
		Press("Select");
		Frames(2);
		Press("Select");
		Equal(0, Inv().NumberOfThisItem(can));
		Frames(10);
		// Each can must give exactly one prize as money, a nurny or a token, so these three add up
		// to 2.
		Equal(2, IM.money + Inv().NumberOfThisItem(Item("nurny")) + Inv().NumberOfThisItem(Item("GotsaponToken")));
		Press("Select");
		Equal("You don't have any more Mystery Cans to reconstitoot!", InfoShown());
		UI_InfoDialog.instance.End();
		Frames(3);
		Press("Cancel");
		// Cancel ends the session: the spit curve flag is cleared, the state is normal and the
		// tooltip is gone.
		False(PickupSpawner.useSpitCurve);
		Equal(GameManager.GameState.normal, State());
		Gone(UI_ReconstitootTooltip.instance);
	}
}
