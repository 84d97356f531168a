using UnityEngine;
using Xunit;

public class UI_NewFurnitureEditorTests : G5Test
{
	readonly GameManager gm;
	readonly WorldItemManager.PlayerBuildingTemplate house;
	readonly DecorativeItem[] decor = new DecorativeItem[3];

	public UI_NewFurnitureEditorTests()
	{
		(gm, house) = (ServiceSingleton<GameManager>.I(), WorldItemManager.I().playerHouse);
		house.repaired = true;
		fullLib.items = new[] { Item<PlaceableItem>("stove", UI_NewFurnitureEditor.camperStoveUUID, ItemTag.furniture), Item<PlaceableItem>("bed", UI_NewFurnitureEditor.camperBedUUID, ItemTag.furniture) };
		itemLib.footprints = new[] { new ItemLibrary.ItemFootprintData() };
		InventoryManager.I().SendToFurnitureInventory(Item<PlaceableItem>("chair", null, ItemTag.furniture));
		for (int i = 0; i < 3; i++)
		{
			(decor[i] = Item<DecorativeItem>("d")).decorData = Make<PlayerBuildingDecor>();
			decor[i].decorData.type = (PlayerBuildingDecor.DecorType)i;
			InventoryManager.I().SendToDecorInventory(decor[i]);
		}
		PlaceItemHelper.LocalizeStrings();
		View<UI_GenericModal>().isModal = false;
		View<UI_NewFurnitureEditor>("", r =>
		{
			var e = r.GetComponent<UI_NewFurnitureEditor>();
			var tabs = List(r, "tabs", "");
			tabs.uiList.items = new[] { Node(tabs.transform, "t0", typeof(AltButtonJuice2)), Node(tabs.transform, "t1") };
			((e.tabs = tabs.gameObject.AddComponent<UI_Tabs>()).lbh, e.unusableNormalColor) = (tabs, Color.black);
		});
	}

	UI_NewFurnitureEditor Editor(SceneTag scene, bool viaJournal = false)
	{
		gm.currentScene = scene;
		Assert.True(UI_NewFurnitureEditor.TryFurnish(viaJournal));
		Frames(3);
		return UI_NewFurnitureEditor.instance;
	}

	[Fact]
	public void Init_ListsAndTintsTheUnusable()
	{
		var e = Editor(SceneTag.playerHouse);
		Assert.Equal((3, Color.black, e.transform.childCount - 1), (e.furnitureList.uiList.items.Length, Row(e.paintList, 0).GetComponentInChildren<UnityEngine.UI.Button>().colors.normalColor, e.noPaintMessage.transform.GetSiblingIndex()));
	}

	[Fact]
	public void Decor_DressesRoomOrShop_Toggles()
	{
		var rooms = Node(null, "roomBounds").transform;
		Node(rooms, "a", typeof(MeshRenderer));
		Node(rooms, "b", typeof(MeshRenderer)).transform.position = new GameObject("player").AddComponent<Player>().transform.position = Vector3.right;
		var e = Editor(SceneTag.playerHouse);
		Click(e.paintList, 0);
		Assert.Equal("You can't use that here!", ErrorTip());
		Click(e.wallpaperList, 0);
		Assert.Equal((null, decor[0], true), (house.wallpaperA, house.wallpaperB, e.closing));
		Click(Editor(SceneTag.playerHouse).wallpaperList, 0);
		Assert.Null(house.wallpaperB);
		var surface = Node(null, "floorA", typeof(MeshRenderer)).GetComponent<MeshRenderer>();
		Click(Editor(SceneTag.playerShop).floorsList, 0);
		Assert.Equal((decor[1], 2), (PlayerShopManager.I().shopFlooring, surface.materials.Length));
		Click(Editor(SceneTag.playerFarm, true).paintList, 0);
		Assert.Equal(decor[2], house.outerWalls_covering);
	}

	[Fact]
	public void TryFurnish_PlaceIndoors_Cancel()
	{
		(NewFreeCam.freeCamRunning, gm.currentScene) = (true, SceneTag.playerHouse);
		Assert.False(UI_NewFurnitureEditor.TryFurnish(true));
		(NewFreeCam.freeCamRunning, gm.currentScene, PlayerShopManager.I().shopActuallyClosed) = (false, SceneTag.mamoonia, false);
		Assert.False(UI_NewFurnitureEditor.TryFurnish(false) || UI_NewFurnitureEditor.TryFurnish(true));
		Assert.Equal("You can't decorate while the shop is open!", ErrorTip());
		(PlayerShopManager.I().shopActuallyClosed, house.repaired) = (true, false);
		Assert.False(UI_NewFurnitureEditor.TryFurnish(true));
		Assert.Equal("I should fix this place up before I decorate it!", ErrorTip());
		house.repaired = true;
		var e = Editor(SceneTag.playerFarm, true);
		Click(e.furnitureList, 0);
		Assert.Equal("You can't place that here!", ErrorTip());
		Press("Cancel");
		Assert.True((e == null || e.closing) && (UI_GenericModal.instance == null || UI_GenericModal.instance.closing));
		View<UI_DecorModeTooltips>();
		e = Editor(SceneTag.playerHouse);
		Click(e.furnitureList, 0);
		Assert.Equal((GameManager.GameState.furniturePlacement, true), (gm.currentState, e.closing));
	}
}
