/*
 * Checks the 3D printer panel. One researched, seen bee gives a named figurine row marked new,
 * while the next row reads "?". The nurny counter shows owned over cost: 99/5 on the figurine tab
 * and 99/100 on the trinket tab, which lists two items. Printing the 100-nurny trinket is refused
 * at 99 nurnies and confirmed at 100, leaving 0 and closing the printer.
 */
using System.Collections.Generic;
using UnityEngine;
using static Xunit.Assert;

public class UI_PrinterTests : CleanLogTest
{
	[Xunit.Fact]
	public void ListsFigurinesAndTrinkets_PrintNeedsNurnies()
	{
		WorldManager.I().rugnoliasResearch.Add(new WorldManager.ResearchOoblet { species = OobletSpecies.bee });
		Stats.LoggedOoblet.LogSeen(new OobletStats { species = OobletSpecies.bee });
		InventoryManager.I().unlockedTrinkets = new List<CollectableItem> { FullItemLibrary.Get().GetItem("MoonTrinket") };
		var nurny = ItemLibrary.Get().nurny;
		InventoryManager.PlayerInv().Add(nurny, 99);
		// A ThreeDeePrinter object is created before the panel opens.
		new GameObject("printer").AddComponent<ThreeDeePrinter>();
		var printer = Open<UI_Printer>();
		printer.Init();
		Transform Cell(int row, string path) => Row(printer.lbh, row).Find(path);
		Equal(("Bee", "?", "99/5"), (Str(Cell(0, "speciesContainer")), Str(Cell(1, "speciesContainer")), Str(printer.nurniesQuantity.transform)));
		True(Cell(0, "common/new").gameObject.activeSelf);
		Pick(printer.tabs.lbh, 1);
		Equal((2, "99/100"), (printer.lbh_other.uiList.items.Length, Str(printer.nurniesQuantity.transform)));
		Pick(printer.lbh_other, 1);
		Equal("This item requires 100 nurnies", Error());
		// One more nurny makes exactly the 100 quoted in the refusal, so the same pick now reaches
		// the confirmation.
		InventoryManager.PlayerInv().Add(nurny, 1);
		Pick(printer.lbh_other, 1);
		Equal("Print <color=#FFC02B>Moon Trinket</color> for <color=#FFC02B>100</color> nurnies?", UI_ConfirmationDialog.instance.text.text);
		Tap(UI_ConfirmationDialog.instance, "box/yuh");
		True(InventoryManager.PlayerInv().NumberOfThisItem(nurny) == 0 && printer.closing);
	}
}
