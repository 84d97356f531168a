/*
 * Checks the tooltip HUD. Hud creates a main camera and, when asked, a readable sign set as the
 * thing looked at, then opens the HUD and waits a frame. Tests cover the action prompt for a
 * looked-at object and the fixed hints that depend on scene, furniture alert and precision mode.
 * They also cover the name-and-price header for a shelf item.
 */
using UnityEngine;
using Xunit;
using static Xunit.Assert;

public class UI_TooltipHUDTests : SceneObjectTest
{
	UI_TooltipHUD Hud(bool lookAtASign)
	{
		new GameObject("camera", typeof(Camera)).tag = "MainCamera";
		if (lookAtASign)
		{
			var sign = new GameObject("sign");
			sign.AddComponent<ReadableSign>();
			InputController.I().lookingAt = sign.AddComponent<Interactable>();
		}
		var hud = Open<UI_TooltipHUD>();
		Frames(1);
		return hud;
	}

	[Fact]
	public void PromptsTheActionOfWhatIsLookedAt()
	{
		var hud = Hud(true);
		// Only the first tooltip is used: it has text and a button sprite, shows no energy circle,
		// and the second tooltip stays hidden.
		var tip = hud.tooltips[0];
		Equal("Look at sign", tip.text.text);
		NotNull(tip.btnSprite.sprite);
		True(tip.root.activeSelf && !tip.energyCircle.activeSelf && !hud.tooltips[1].root.activeSelf);
		var screen = Camera.main.WorldToScreenPoint(Vector3.up);
		// The cursor's anchored position equals the main camera's screen point for world up (0, 1,
		// 0).
		Equal(new Vector2(screen.x, screen.y), hud.cursorThang.anchoredPosition);
		InputController.I().lookingAt = null;
		// Once nothing is looked at, the prompt hides within the frames given.
		Frames(3, 0.3f);
		False(tip.root.activeSelf);
	}

	[Fact]
	public void ShowsTheFixedHints()
	{
		InventoryManager.I().newFurnitureAlert = true;
		GameManager.I().currentScene = SceneTag.playerHouse;
		var hud = Hud(false);
		// In the player house, the new-furniture and edit-decor hints show and the farming hint
		// does not; on the farm, the farming and decor hints show instead.
		True(hud.newFurnitureNotifcation.activeSelf && hud.editDecorTooltip.activeSelf && !hud.farmingModeTooltip.activeSelf);
		GameManager.I().currentScene = SceneTag.playerFarm;
		Frames(1);
		True(hud.farmingModeTooltip.activeSelf && hud.decorTooltip.activeSelf && !hud.editDecorTooltip.activeSelf);
		// Precision mode turns the farming hint into "exit farming mode" once FarmingModeText
		// runs.
		InputController.I().inPrecisionMode = true;
		UI_TooltipHUD.FarmingModeText();
		Equal("exit farming mode", Str(hud.farmingModeTooltip.transform));
	}

	[Fact]
	public void AnItemOnAShelf_HeadsThePromptWithItsNameAndPrice()
	{
		new GameObject("camera", typeof(Camera)).tag = "MainCamera";
		var shelf = new GameObject("shelf").AddComponent<PurchaseHook>();
		var hat = new GameObject("hat").AddComponent<PurchaseableItem>();
		(hat.hook, hat.sellItem) = (shelf, new ShopInventory.ShopItem { item = FullItemLibrary.Get().GetItem("FloppyHat") });
		InputController.I().lookingAt = hat.gameObject.AddComponent<Interactable>();
		var hud = Open<UI_TooltipHUD>();
		Frames(2);
		// A shelf item shows the gummies header details rather than the generic ones, with its
		// name and BuyPrice.
		True(hud.header.activeSelf && hud.header_detailsGummies.activeSelf && !hud.header_detailsGeneric.activeSelf);
		Equal(("Floppy Hat", hat.sellItem.item.BuyPrice().ToString()), (hud.headerText.text, hud.header_detailsGummies.GetComponent<ContainedText>().text));
	}
}
