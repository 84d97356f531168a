/*
 * Opens the journal's inventory tab and selects its furniture button through the event system.
 * Checks that the tooltip shows the button's text with every button hint hidden and sits at the
 * button's position. Checks it is destroyed once nothing is selected.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class ToolTippableUITests : UIReadyTest
{
	[Fact]
	public void TheJournalsFurnitureButton_ShowsItsTipWhileSelected()
	{
		BehindTheCheck();
		new GameObject("Main Camera", typeof(Camera)) { tag = "MainCamera" };
		InputController.I();
		Frames(16);
		Press("Grumboire");
		Click("UIManager/UI/UI_GrumboireModal/tabs/inventory");
		GameObject furniture = GameObject.Find("UIManager/UI/UI_Inventory/buttons/furniture");
		EventSystem.current.SetSelectedGameObject(furniture);
		Frames(5);
		UI_Tooltip tip = UI_Tooltip.instance;
		Assert.Equal("Furniture", tip.message.text);
		Assert.All(tip.buttonTexts, t => Assert.False(t.transform.parent.gameObject.activeSelf));
		Near(furniture.transform.position, tip.box.position);
		EventSystem.current.SetSelectedGameObject(null);
		Frames(2);
		// Unity's == null is true for a destroyed object, so this shows deselecting removed the
		// tooltip.
		Assert.True(tip == null);
	}
}
