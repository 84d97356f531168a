/*
 * Uses a Big Potion from the inventory's context menu, first with no follower and then on a chosen
 * follower, and checks the error, the confirmation text, the growth and the count left.
 */
using UnityEngine;
using Xunit;
using static Xunit.Assert;

public class PotionHelperTests : SpawnedPlayerTest
{
	/// <summary>
	/// Opens the inventory, clicks the first slot with the second Click argument set, then picks
	/// the first entry of the context menu.
	/// </summary>
	static void UseFromTheInventory()
	{
		UIManager.I().GetPanel<UI_Inventory>().Init();
		Frames(1);
		Click(UI_Inventory.instance.invRend.lbh.uiList.items[0], true);
		Click(UI_ContextMenu.instance.lbh.uiList.items[0]);
	}

	[Fact]
	public void APickedFollowerDrinksAndGrows()
	{
		Scheme(DeveloperSettings.ControlScheme.keyboardAndMouse);
		Inv().Add(Item("BigPotion"), 2);
		UseFromTheInventory();
		Equal("You don't have any ooblets following you to use this on!", ErrorShown());
		var bob = Ooblet("Bob");
		Follower(bob);
		UseFromTheInventory();
		Click(UI_GenericOobletList.instance.list.list.uiList.items[0]);
		Equal("Are you sure you want to use <color=#FFC02B>Big Potion</color> on Bob?", Asked());
		Yes();
		Equal(1, bob.embiggened_state);
		// Two potions were added, so one is left after the drink. After 60 frames the scale must
		// be 1.25 to three decimal places.
		Equal(1, Inv().itms[0].amt);
		Frames(60);
		Equal(1.25f, bob.oobletInWorld.transform.localScale.x, 3);
		True(bob.GetOobOfType<FollowBaby>().doFollow);
		NotNull(Opened<UI_GrumboireModal>());
	}
}
