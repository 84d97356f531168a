/*
 * Builds a figurine shelf with two slot children, the first empty and the second holding the bee,
 * uses it, and keeps the panel's hook list. The tests check slot labels and add/remove buttons,
 * and a hook tracking its slot on screen while the player is hidden. They also check Cancel
 * restoring the player and camera, placing a figurine through the filtered picker, a right click
 * opening figurine info, and taking a figurine back.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class UI_FigurineGroupTests : PocketsAndListsTest
{
	readonly FigurineItem bee, gleamy;
	readonly FigurineGroup shelf;
	readonly ListBehaviourHandler hooks;

	public UI_FigurineGroupTests()
	{
		Playing();
		PlayerPlaced();
		(bee, gleamy) = ((FigurineItem)Item("BeeFigurine"), (FigurineItem)Item("GleamyChickadingdingFigurine"));
		shelf = new GameObject("shelf").AddComponent<FigurineGroup>();
		shelf.slots = new GameObject("slots").transform;
		shelf.slots.SetParent(shelf.transform);
		new GameObject("a").transform.SetParent(shelf.slots);
		new GameObject("b").transform.SetParent(shelf.slots);
		// inSlots matches the slot children by index; a null entry is an empty slot, which its
		// hook labels "?" and offers to fill.
		shelf.groupStatus.inSlots = new[] { null, bee };
		Use(shelf);
		Frames(3);
		hooks = UI_FigurineGroup.instance.hooks;
	}

	bool Shows(int i, string part) => Row(hooks, i).Find(part).gameObject.activeSelf;

	string Label(int i) => Row(hooks, i).GetComponentInChildren<ContainedText>().text;

	[Fact]
	public void Labels_FollowSlots_PlayerHiddenTillClose()
	{
		Assert.Equal(("?", "Bee", true, true), (Label(0), Label(1), Shows(0, "addBtn"), Shows(1, "removeBtn")));
		// Moving slot b 10 units straight ahead of the camera puts it at screen centre, so after a
		// frame its hook's x is half the screen width.
		shelf.slots.GetChild(1).position = Camera.main.transform.position + Camera.main.transform.forward * 10;
		Frames(1);
		Assert.Equal((Screen.width / 2, false), ((int)Row(hooks, 1).position.x, PlayerShown));
		Press("Cancel");
		Frames(3);
		Assert.Equal((true, true, Player.instance.transform), (PlayerShown, Game.InNormalState(), CameraLerp.instance.cameraTarget));
	}

	[Fact]
	public void Slots_TakeFromPicker_GiveBack_OrShowInfo()
	{
		Click(Row(hooks, 0).Find("btn").gameObject, 1);
		// With no figurines held, clicking a slot only shows a tip.
		Assert.Equal("You have nothing to put here!", TipText());
		foreach (var i in new[] { bee, gleamy, Item("WildBerries") }) Give(i, 1);
		Pick(hooks, 0);
		var picker = UI_FilteredInventoryList.instance.renderedItems;
		// Of the three items given, only two rows are listed, and the first of them is disabled.
		Assert.Equal((2, true), (picker.uiList.items.Length, Row(picker, 0).GetComponentInChildren<AltButtonJuice2>().IsDisabled()));
		// Picking the second row puts the gleamy figurine in the empty slot 0 and takes it from
		// the inventory, without closing the shelf panel.
		Pick(picker, 1);
		Assert.Equal((gleamy, 0, false), (shelf.groupStatus.inSlots[0], Has(gleamy), UI_FigurineGroup.instance.closing));
		// A right-button pointer click on a filled slot opens the info panel for its figurine
		// instead of removing it.
		ExecuteEvents.Execute(Row(hooks, 1).Find("btn").gameObject, new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Right }, ExecuteEvents.pointerClickHandler);
		Assert.Equal((bee, "common Bee"), (UI_OobletInfo.instance.figurine, UI_OobletInfo.instance.header.text));
		UI_OobletInfo.instance.BeginInstantClose();
		Frames(2);
		Pick(hooks, 1);
		// Picking a filled slot empties it and returns the bee, so with the one given earlier the
		// player has 2.
		Assert.Equal((null, 2), (shelf.groupStatus.inSlots[1], Has(bee)));
	}
}
