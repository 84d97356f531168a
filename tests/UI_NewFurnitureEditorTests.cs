/*
 * Tests the furniture and decor editor, reached with the Decorate button or from the journal's
 * inventory page. The constructor turns the free camera off, enters play, spawns the player and
 * marks the house repaired. It also puts an armchair plus one paint, floor and wallpaper into the
 * player's inventories. Decorate() sets the current scene before pressing the button, so the scene
 * decides which choices work and whether the editor refuses to open.
 */
using UnityEngine;
using Xunit;

public class UI_NewFurnitureEditorTests : OobletsAndFurnitureTest
{
	readonly GameManager gm;
	readonly WorldItemManager.PlayerBuildingTemplate house;
	readonly DecorativeItem paint, floor, wallpaper;

	public UI_NewFurnitureEditorTests()
	{
		NewFreeCam.freeCamRunning = false;
		Playing();
		Object.Instantiate(DataLibrary.Get().playerPrefab2);
		(gm, house) = (GameManager.I(), WorldItemManager.I().playerHouse);
		house.repaired = true;
		InventoryManager.I().SendToFurnitureInventory((PlaceableItem)Item("Armchair"));
		foreach (string name in new[] { "BlueHousePaint", "PlankFlooring", "StripedWallpaper" })
			InventoryManager.I().SendToDecorInventory((DecorativeItem)Item(name));
		(paint, floor, wallpaper) = ((DecorativeItem)Item("BlueHousePaint"), (DecorativeItem)Item("PlankFlooring"), (DecorativeItem)Item("StripedWallpaper"));
	}

	/// <summary>The player's Decorate button in that scene; then a click on that tab.</summary>
	UI_NewFurnitureEditor Decorate(SceneTag scene, int tab = 1)
	{
		gm.currentScene = scene;
		Press("Decorate");
		var e = UI_NewFurnitureEditor.instance;
		// A refused or closing editor is returned as is, skipping the wait and tab click that need
		// an open panel.
		if (Gone(e)) return e;
		Frames(10);
		Click(e.tabs.lbh, tab);
		return e;
	}

	/// <summary>
	/// Also true for a destroyed panel, since Unity's == treats it as null.
	/// </summary>
	static bool Gone(UI_Panel p) => p == null || p.closing;

	[Fact]
	public void Decorate_ListsPutsBackTheCamperPieces_TintsTheUnusable_DressesTheRoom()
	{
		// The player stands at the second of two room bounds. The wallpaper pick below is then
		// expected to set wallpaperB and leave wallpaperA empty.
		var rooms = new GameObject("roomBounds").transform;
		new GameObject("a", typeof(MeshRenderer)).transform.SetParent(rooms);
		new GameObject("b", typeof(MeshRenderer)).transform.SetParent(rooms);
		rooms.GetChild(1).position = Player.instance.transform.position = Vector3.right;
		var e = Decorate(SceneTag.playerHouse);
		// The camper stove and bed are listed after the armchair.
		Assert.Equal(new[] { "Armchair", "Camper Stove", "Camper Bed" }, e.furniture.ConvertAll(c => c.template.dispName));
		// Paint can't be used in the house, so its row takes the unusable colour. The no-paint
		// message is expected to be its parent's last child.
		Assert.Equal((e.unusableNormalColor, e.noPaintMessage.transform.parent.childCount - 1), (Row(e.paintList, 0).GetComponentInChildren<UnityEngine.UI.Button>().colors.normalColor, e.noPaintMessage.transform.GetSiblingIndex()));
		Click(e.paintList, 0);
		Assert.Equal("You can't use that here!", ErrorTip());
		Click(e.wallpaperList, 0);
		// Choosing wallpaper applies it and closes the editor.
		Assert.Equal((null, wallpaper, true), (house.wallpaperA, house.wallpaperB, e.closing));
		Frames(10);
		// Picking the first wallpaper entry again leaves wallpaperB empty.
		Click(Decorate(SceneTag.playerHouse).wallpaperList, 0);
		Assert.Null(house.wallpaperB);
	}

	[Fact]
	public void Decor_FloorsTheShop_PaintsTheHouseFromTheJournal()
	{
		Click(Decorate(SceneTag.playerShop).floorsList, 0);
		Assert.Equal(floor, PlayerShopManager.I().shopFlooring);
		Frames(10);
		gm.currentScene = SceneTag.playerFarm;
		Press("Grumboire");
		Click("UIManager/UI/UI_GrumboireModal/tabs/inventory");
		Click("UIManager/UI/UI_Inventory/buttons/furniture");
		var e = UI_NewFurnitureEditor.instance;
		// Tab 0 is furniture, and on the farm the armchair is refused.
		Click(e.tabs.lbh, 0);
		Click(e.furnitureList, 0);
		Assert.Equal("You can't place that here!", ErrorTip());
		// On tab 1 the paint goes on the house's outer walls.
		Click(e.tabs.lbh, 1);
		Click(e.paintList, 0);
		Assert.Equal(paint, house.outerWalls_covering);
	}

	[Fact]
	public void Decorate_Refused_Cancel_PlaceIndoors()
	{
		NewFreeCam.freeCamRunning = true;
		// Refusals are checked in turn: the free camera running, the mamoonia scene, the shop
		// still open and the house unrepaired. The last two also show a tip.
		Assert.True(Gone(Decorate(SceneTag.playerHouse)));
		NewFreeCam.freeCamRunning = false;
		Assert.True(Gone(Decorate(SceneTag.mamoonia)));
		PlayerShopManager.I().shopActuallyClosed = false;
		Assert.True(Gone(Decorate(SceneTag.playerShop)));
		Assert.Equal("You can't decorate while the shop is open!", ErrorTip());
		(PlayerShopManager.I().shopActuallyClosed, house.repaired) = (true, false);
		Assert.True(Gone(Decorate(SceneTag.playerHouse)));
		Assert.Equal("I should fix this place up before I decorate it!", ErrorTip());
		house.repaired = true;
		var e = Decorate(SceneTag.playerHouse);
		Press("Cancel");
		// Cancel closes the editor and the generic modal with it.
		Assert.True(Gone(e) && Gone(UI_GenericModal.instance));
		Frames(10);
		e = Decorate(SceneTag.playerHouse, 0);
		Click(e.furnitureList, 0);
		// Picking furniture starts placement mode and closes the editor.
		Assert.Equal((GameManager.GameState.furniturePlacement, true), (gm.currentState, e.closing));
	}
}
