using TownProjects;
using UnityEngine;
using Xunit;
using static Xunit.Assert;

public class ReconstitooterTests : G2OldTest
{
	[Fact]
	public void ConfirmsTurnCansIntoPrizes_TillCancel()
	{
		var tip = View<UI_ReconstitootTooltip>();
		tip.isModal = false;
		tip.text = Kid<TMPro.TMP_Text>(tip.transform, "n");
		var can = Item("TrashItem");
		ItemLibrary.Get().gummy = Item("GummiesItem");
		var nurny = Item("nurny");
		var token = Item("GotsaponToken");
		sounds.harvest = Sound("toot");
		var machine = new GameObject("machine").AddComponent<Reconstitooter>();
		machine.playerHook = machine.pickupHook = machine.transform;
		False(Use(machine, 0).HasAction());
		var task = TownProjectState.Get(TownProjectTag.legacy_cleanupTrash);
		task.Status = TownProjectStatus.active;
		lib.unlockLibrary.reconstitootCustscene = New<CutsceneTemplate>();
		Use(machine, 0);
		Equal(TownProjectStatus.activeSeen, task.Status);
		Use(machine, 0);
		Equal("You don't have any Mystery Cans to reconstitoot", InfoShown());
		UI_InfoDialog.instance.End();
		Inv().Add(can, 2);
		Use(machine, 0);
		Frames(10);
		Press("Select");
		Press("Select");
		Equal(0, Inv().NumberOfThisItem(can));
		Frames(10);
		Equal(2, IM.money + Inv().NumberOfThisItem(nurny) + Inv().NumberOfThisItem(token));
		Press("Select");
		Equal("You don't have any more Mystery Cans to reconstitoot!", InfoShown());
		UI_InfoDialog.instance.End();
		Frames(3);
		Press("Cancel");
		False(PickupSpawner.useSpitCurve);
		Equal(GameManager.GameState.normal, State());
		True(player.GetComponentInChildren<ToolJoint>().transform.GetChild(0).gameObject.activeSelf);
	}
}
