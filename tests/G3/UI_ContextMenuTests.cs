using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UI_ContextMenuTests : G3Test
{
	string ran;

	UI_ContextMenu Menu(bool[] enabled = null)
	{
		View<UI_ContextMenu>(v =>
		{
			v.lbh = List(v.transform, item => { Go("btn", item, typeof(Image), typeof(AltButtonJuice2)); C<TMP_Text>("btn/text", item); });
			v.titleText = Text("title", v.transform);
			(v.positiveButton, v.negativeButton) = (Blank<Sprite>("yes"), Blank<Sprite>("no"));
		});
		var m = UIManager.I().GetPanel<UI_ContextMenu>();
		m.Init(new List<Action> { () => ran = "swap", () => ran = "remove" }, new[] { "Swap", "Remove" }, enabled);
		return m;
	}

	static void Choose(UI_ContextMenu m, int row) { m.lbh.Submit(m.lbh.uiList.items[row]); }

	[Fact]
	public void AChoiceRunsItsAction_AndCloses()
	{
		var m = Menu();
		m.SetTitle("Photo");

		Assert.Equal("Photo", m.titleText.text);
		Assert.Equal(new[] { "Swap yes", "Remove yes", "cancel no" }, m.lbh.uiList.items.Select(i => i.GetComponentInChildren<TMP_Text>().text + " " + i.GetComponentInChildren<Image>().sprite.name));
		Choose(m, 1);
		Assert.Equal("remove", ran);
		Assert.True(m.closing);
	}

	[Fact]
	public void DisabledDoNothing_CancelsClose()
	{
		var m = Menu(new[] { false, true });
		Choose(m, 0);
		Assert.False(m.closing);
		Choose(m, 2);
		Assert.True(m.closing);
		Assert.Null(ran);
		Frames(1);

		m = Menu();
		Press("Cancel");
		Assert.True(m.closing);
		Frames(1);
		m = Menu();
		UI_ContextMenu.CloseIfInstanced();
		Assert.True(m.closing);
	}
}
