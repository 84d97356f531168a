/*
 * Checks the reconstitooter HUD, which appears a couple of frames after the machine exists. It
 * shows the slurry count and fills its meter from the current item's progress. The meter empties
 * when nothing is processing, and the HUD closes once slurry reaches 0.
 */
using UnityEngine;
using Xunit;
using static Xunit.Assert;

public class UI_ReconstitooterHUDTests : CleanLogTest
{
	[Fact]
	public void ShowsSlurryAndProgress_UntilMachineCloses()
	{
		var machine = new GameObject("machine").AddComponent<NewReconstitooter>();
		machine.top = machine.transform;
		var data = RegionData.ReconstitooterData.Get("");
		data.slurry = 4;
		Frames(2);
		var hud = UI_ReconstitooterHUD.instance;
		Equal("4", hud.slurryNum.text);
		data.AddItem(FullItemLibrary.Get().GetItem("Honey"), 8);
		data.currentItem_progress = 2;
		Frames(5);
		// 8 Honey with progress 2 gives 2 / 8 = 0.25.
		Equal(0.25f, hud.meter.transform.localScale.x, 3);
		data.processingItems.Clear();
		Frames(3);
		Equal(0f, hud.meter.transform.localScale.x);
		data.slurry = 0;
		Frames(1);
		True(UI_ReconstitooterHUD.ClosedOrClosing());
	}
}
