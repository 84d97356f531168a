/*
 * Opens the context menu with two actions, Swap and Remove, and checks each row's label and button
 * sprite, with a cancel row added last. Choosing an enabled row runs its action and destroys the
 * menu. A disabled row does nothing, while cancel, the Cancel input and CloseIfInstanced each
 * close it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine.UI;
using Xunit;

public class UI_ContextMenuTests : UIReadyTest
{
	/// <summary>
	/// Set by whichever action runs; stays null if none did.
	/// </summary>
	string ran;

	// As the inventory and the photo wall open it.
	UI_ContextMenu Menu(bool[] enabled = null)
	{
		var m = UIManager.I().GetPanel<UI_ContextMenu>();
		m.Init(new List<Action> { () => ran = "swap", () => ran = "remove" }, new[] { "Swap", "Remove" }, enabled);
		Frames(1);
		return m;
	}

	static void Choose(UI_ContextMenu m, int row) { Click(m.lbh.uiList.items[row].transform.Find("btn").gameObject); }

	[Fact]
	public void AChoiceRunsItsAction_AndCloses()
	{
		var m = Menu();
		m.SetTitle("Photo");

		Assert.Equal("Photo", m.titleText.text);
		Assert.Equal(new[] { "Swap buttonPositive", "Remove buttonPositive", "cancel buttonNegative" }, m.lbh.uiList.items.Select(i => i.GetComponentInChildren<TMP_Text>().text + " " + i.GetComponentInChildren<Image>().sprite.name));
		Choose(m, 1);
		Assert.Equal("remove", ran);
		Assert.True(m == null);
	}

	[Fact]
	public void DisabledDoNothing_CancelsClose()
	{
		var m = Menu(new[] { false, true });
		Choose(m, 0);
		// Row 0 is disabled, so choosing it leaves the menu open.
		Assert.False(m.closing);
		// Row 2 is the cancel row the menu adds after the two actions.
		Choose(m, 2);
		Assert.True(m == null);
		Assert.Null(ran);

		m = Menu();
		Press("Cancel");
		Assert.True(m.closing);
		Frames(10);
		m = Menu();
		UI_ContextMenu.CloseIfInstanced();
		Assert.True(m.closing);
	}
}
