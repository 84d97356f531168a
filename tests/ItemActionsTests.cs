/*
 * Drives item use through the game's own interaction, inventory, context-menu and camera code,
 * then checks the result on data and views. Each test sets up inventory or world state and acts
 * through the same calls or clicks a player would trigger. Where the result is animated, it waits
 * a fixed number of frames. It then compares a tuple of observed values in one assertion.
 */
using TileStuff;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Xunit.Assert;

// A crop's harvest, a blank description, a potion's close-up, the photo wall's right click and the printer's
// figurines, on the project's own data and views.
public class ItemActionsTests : SpawnedPlayerTest
{
	[Xunit.Fact]
	public void ARipeSweetiebeetie_IsNamedAndHarvestedAsItself()
	{
		GameManager.I().currentScene = SceneTag.playerFarm;
		TileData tile = TileManager.I().GetTile(SceneTag.playerFarm, new Vector3(2, 0, 3), true);
		// Runs one full interaction with the given item in hand. DetermineAction picks what the
		// tile does with it, and Complete applies that choice. Passing null means an empty hand.
		void Act(CollectableItem held)
		{
			var i = new PlayerInteraction(null, new InventoryCell(held, 1), 0);
			tile.DetermineAction(i);
			i.Complete();
		}
		Act(Item("hoe"));
		Act(Item("SweetiebeetieSeed"));
		// Three days of growth make the crop ripe, so the tile's second header names the crop and
		// the empty-hand Act that follows harvests it.
		tile.FarmData().daysGrown = 3f;
		Equal("Sweetiebeetie", tile.FetchHeaders()[1]);
		Act(null);
		// One Sweetiebeetie and no CarootSoup: the harvest yields the planted crop and nothing
		// else.
		Equal((1, 0), (Inv().NumberOfThisItem(Item("Sweetiebeetie")), Inv().NumberOfThisItem(Item("CarootSoup"))));
	}

	[Xunit.Fact]
	public void AnItemWithNoDescription_ShowsNoDescriptionBox()
	{
		Inv().Add(Item("Honey"), 1);
		UIManager.I().GetPanel<UI_Inventory>().Init();
		Frames(1);
		EventSystem.current.SetSelectedGameObject(UI_Inventory.instance.invRend.lbh.uiList.items[0].transform.Find("btn").gameObject);
		Frames(1);
		Transform box = UI_FloatingItemDescriber.instance.describer.transform.parent;
		// The header still names the item, but both the box's image and its bg child stay
		// disabled, so an empty description hides the box.
		Equal(("Honey", false, false), (UI_FloatingItemDescriber.instance.describer.header.text, box.GetComponent<Image>().enabled, box.Find("bg").GetComponent<Image>().enabled));
	}

	[Xunit.Fact]
	public void APotion_ClosesInOnTheOoblet_NearerInTheHouse()
	{
		Scheme(DeveloperSettings.ControlScheme.keyboardAndMouse);
		Inv().Add(Item("BigPotion"), 2);
		Follower(Ooblet("Bob"));
		string CloseUp()
		{
			UIManager.I().GetPanel<UI_Inventory>().Init();
			Frames(1);
			Click(UI_Inventory.instance.invRend.lbh.uiList.items[0], true);
			Click(UI_ContextMenu.instance.lbh.uiList.items[0]);
			Click(UI_GenericOobletList.instance.list.list.uiList.items[0]);
			Yes();
			// The camera setting is read five frames in, while the close-up is live. The hundred
			// frames after that let it finish, so the second call starts from normal play.
			Frames(5);
			string setting = CameraLerp.instance.cameraSetting.name;
			Frames(100);
			return setting;
		}
		Equal("cutsceneZommedInCam4", CloseUp());
		// The same potion use in the house must choose the nearer close-up setting.
		GameManager.I().currentScene = SceneTag.playerHouse;
		Equal("cutsceneZommedInCam6", CloseUp());
	}

	[Xunit.Fact]
	public void RightClickOnAHungPhoto_OpensItsMenu()
	{
		Use(new GameObject("wall").AddComponent<PhotoWallInteractor>(), 0);
		var click = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Right };
		ExecuteEvents.Execute(UI_PhotoWall.instance.lbh.uiList.items[3].transform.Find("notEmpty/btn").gameObject, click, ExecuteEvents.pointerClickHandler);
		Equal("Remove", UI_ContextMenu.instance.lbh.uiList.items[0].GetComponentInChildren<TMPro.TMP_Text>().text);
	}

	[Xunit.Fact]
	public void TheGleamyButton_PrintsTheGleamyFigurine()
	{
		WorldManager.I().rugnoliasResearch.Add(new WorldManager.ResearchOoblet { species = OobletSpecies.chickadingding, rarity = OobletSpeciesData.SpeciesVariation.Rarity.gleamy });
		CollectableItem nurny = ItemLibrary.Get().nurny;
		Inv().Add(nurny, 5);
		Use(new GameObject("printer").AddComponent<ThreeDeePrinter>(), 0);
		Click(UI_Printer.instance.lbh.uiList.items[0].transform.Find("gleamy").gameObject, 1);
		Equal("Print <color=#FFC02B>Chickadingding</color> figurine for <color=#FFC02B>5</color> nurnies?", Asked());
		Yes();
		Frames(40);
		// The figurine cost all five nurnies held, which leaves none.
		Equal((0, 1), (Inv().NumberOfThisItem(nurny), Inv().NumberOfThisItem(Item("GleamyChickadingdingFigurine"))));
	}
}
