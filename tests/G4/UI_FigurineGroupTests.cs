using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class UI_FigurineGroupTests : G4Test
{
	readonly FigurineItem bee, moth;
	readonly FigurineGroup shelf;
	readonly ListBehaviourHandler hooks;

	public UI_FigurineGroupTests()
	{
		Libraries();
		bee = Item<FigurineItem>("beeFig");
		moth = Item<FigurineItem>("mothFig");
		var beeData = New<OobletSpeciesData>();
		beeData.species = bee.species = OobletSpecies.bee;
		beeData.visualName = "Bee";
		Lib<OobletLibrary>().speciesData = new[] { beeData, New<OobletSpeciesData>() };
		Lib<FigurineLibrary>().groups = new[] { new FigurineLibrary.FigurineGroupList { species = new[] { moth.species, bee.species } } };
		UI_FigurineGroup.LocalizeStrings();
		PickerView();
		View<UI_FigurineGroup>(p => p.hooks = List(p, "hooks", c => { Wire(Add<ContainedText>(c, "label")); Add<ToolTipper>(c, "addBtn"); Add<ToolTipper>(c, "removeBtn"); }));
		View<UI_OobletInfo>(p => p.infoList = List(p, "info"));
		NewPlayer();
		new GameObject("cam", typeof(Camera), typeof(CameraLerp)) { tag = "MainCamera" }.transform.position = Vector3.back * 10;
		shelf = new GameObject("shelf").AddComponent<FigurineGroup>();
		shelf.slots = Obj(shelf, "slots/a").transform.parent;
		Obj(shelf, "slots/b");
		shelf.groupStatus.inSlots = new[] { null, bee };
		Use(shelf);
		Frames(3);
		hooks = UI_FigurineGroup.instance.hooks;
	}

	bool Shows(int i, string part) => Cell(hooks, i).Find(part).gameObject.activeSelf;

	string Label(int i) => Cell(hooks, i).GetComponentInChildren<ContainedText>().text;

	[Fact]
	public void Labels_FollowSlots_PlayerHiddenTillClose()
	{
		Assert.Equal(("?", "Bee", true, true), (Label(0), Label(1), Shows(0, "addBtn"), Shows(1, "removeBtn")));
		shelf.slots.GetChild(1).position = Vector3.one;
		Frames(1);
		Assert.Equal(((int)Camera.main.WorldToScreenPoint(Vector3.one).x, false), ((int)Cell(hooks, 1).position.x, PlayerShown));
		Press("Cancel");
		Frames(3);
		Assert.Equal((true, true, Player.instance.transform), (PlayerShown, Game.InNormalState(), CameraLerp.instance.cameraTarget));
	}

	[Fact]
	public void Slots_TakeFromPicker_GiveBack_OrShowInfo()
	{
		Submit(hooks, 0);
		Assert.Equal("You have nothing to put here!", TipText());
		foreach (var i in new[] { bee, moth, Thing("apple") }) Give(i, 1);
		Submit(hooks, 0);
		var picker = UI_FilteredInventoryList.instance.renderedItems;
		Assert.Equal((2, true), (picker.uiList.items.Length, Cell(picker, 0).GetComponentInChildren<AltButtonJuice2>().IsDisabled()));
		Press("Cancel");
		Submit(picker, 1);
		Assert.Equal((moth, 0, false), (shelf.groupStatus.inSlots[0], Has(moth), UI_FigurineGroup.instance.closing));
		ExecuteEvents.Execute(Cell(hooks, 1).Find("btn").gameObject, new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Right }, ExecuteEvents.pointerClickHandler);
		Assert.Equal(bee, UI_OobletInfo.instance.figurine);
		Submit(hooks, 1);
		Assert.Equal((null, 2), (shelf.groupStatus.inSlots[1], Has(bee)));
	}
}
