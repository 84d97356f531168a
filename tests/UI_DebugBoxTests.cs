/*
 * Opens the debug box as UI_DebugBox.Open opens it and drives it by the text of its list rows.
 * Each row's label is read from its TMP_Text, and a row is chosen by clicking the "btn" child of
 * the item at the matching index. The test checks the row order, that four commands change money,
 * level, held planklets and the cheat flag, and that an unrecognised command shows "unknown".
 */
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

public class UI_DebugBoxTests : UIReadyTest
{
	public UI_DebugBoxTests()
	{
		// Opened as UI_DebugBox.Open opens it.
		UIManager.I().GetPanel<UI_DebugBox>(null, 0).Init();
	}

	static GameObject[] Items() { return UI_DebugBox.instance.lbh.uiList.items; }
	static string[] Rows() { return Items().Select(i => i.GetComponentInChildren<TMP_Text>().text).ToArray(); }
	/// <summary>
	/// Array.IndexOf gives -1 for a label that is not listed, and indexing Items() with -1 throws,
	/// so row texts must match exactly.
	/// </summary>
	static void Choose(string row) { Click(Items()[System.Array.IndexOf(Rows(), row)].transform.Find("btn").gameObject, 1); }

	[Fact]
	public void Open_ListsCommands_GummiesLevelsItems_Unknown()
	{
		Assert.Equal(("scenes", "add item"), (Rows()[0], Rows()[2]));

		foreach (string c in new[] { "1000 gummies", "level up player", "planklets", "short debug cheat" }) Choose(c);
		Assert.Equal((1000, 1, 10, true), (InventoryManager.I().money, InventoryManager.I().playerLevel, Held(Item("planklet")), UI_DebugBox.shortDebugCheat));
		// The flag is static, so it keeps its value across test instances unless it is reset here.
		UI_DebugBox.shortDebugCheat = false;
		Choose("port forward");
		Assert.Equal("unknown", UI_ErrorTip.instance.textContainer.text);
	}
}
