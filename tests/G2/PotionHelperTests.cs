using UnityEngine;
using Xunit;
using static Xunit.Assert;

public class PotionHelperTests : G2OldTest
{
	readonly InventoryCell potion;
	readonly OobletStats bob;

	public PotionHelperTests()
	{
		var pick = View<UI_GenericOobletList>();
		pick.list = OobletRows(pick.transform, pick);
		Kid<GrumboireTabs>(View<UI_GrumboireModal>().transform, "tabs").tabs = new Transform[0];
		UI_GrumboireModal.lastPage = UILibrary.GrumboirePage.main;
		potion = new InventoryCell(Item("Big Potion"), 2);
		potion.template.referenceUUID = "d847688daf98b874eba0986319b51383";
		bob = Ooblet("Bob");
	}

	static void Pick() => Click(UI_GenericOobletList.instance.list.list.uiList.items[0]);

	[Fact]
	public void APickedFollowerDrinksAndGrows()
	{
		PotionHelper.UsePotion_S(potion);
		Equal("You don't have any ooblets following you to use this on!", ErrorShown());
		Follower(bob);
		UI_Inventory.instance = new GameObject("inv").AddComponent<UI_Inventory>();
		PotionHelper.UsePotion_S(potion);
		Pick();
		Equal("Are you sure you want to use <color=#FFC02B>Big Potion</color> on Bob?", Asked());
		Yes();
		Equal(1, bob.embiggened_state);
		Equal(1, potion.amt);
		Frames(60);
		Equal(1.25f, bob.oobletInWorld.transform.localScale.x, 3);
		True(bob.GetOobOfType<FollowBaby>().doFollow);
		NotNull(UIManager.I().GetOpenPanel<UI_GrumboireModal>());
	}
}
