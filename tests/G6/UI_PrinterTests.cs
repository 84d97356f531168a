using System.Linq;
using UnityEngine;
using static Xunit.Assert;

public class UI_PrinterTests : G6Legacy
{
	[Xunit.Fact]
	public void ListsFigurinesAndTrinkets_PrintNeedsNurnies()
	{
		var lib = data.oobletLibrary = New<OobletLibrary>();
		foreach (var species in new[] { OobletSpecies.chickadingding, OobletSpecies.bee })
		{
			var sd = New<OobletSpeciesData>();
			(sd.species, sd.visualName) = (species, species + "");
			lib.speciesData = lib.speciesData.Append(sd).ToArray();
			lib.oobletTemplates = lib.oobletTemplates.Append(new OobletStats { species = species }).ToArray();
		}
		WorldManager.I().rugnoliasResearch.Add(new WorldManager.ResearchOoblet { species = OobletSpecies.bee });
		Stats.LoggedOoblet.LogSeen(new OobletStats { species = OobletSpecies.bee });
		var figs = New<FigurineLibrary>();
		(figs.figurines = new[] { Item<FigurineItem>("fig") })[0].species = OobletSpecies.bee;
		(figs.trinkets, figs.unlockableTrinkets) = (new[] { Item("t1") }, new[] { Item("t2"), Item("t3") });
		InventoryManager.I().unlockedTrinkets = figs.unlockableTrinkets.Skip(1).ToList();
		Set(typeof(FigurineLibrary), "loaded", figs);
		var nurny = Item<NurnyItem>("nurny");
		InventoryManager.PlayerInv().Add(ItemLibrary.Get().nurny = nurny, 99);
		new GameObject().AddComponent<ThreeDeePrinter>();
		var rarities = new[] { "common", "unusual", "gleamy" }.Select(r => $"{r}:B,G {r}/new {r}/hk");
		View<UI_Printer>($"f:S t:S lbh=f/l{{speciesContainer:C {string.Join(" ", rarities)}}} lbh_other=t/l{{b:G m:R}} scrollbar=s scrollbar.bar=s/b"
			+ " scrollbar.bg=s/b s/b:I chosenOobletHk=c nurnyMesh=m noNurnies=n nurniesQuantity=q q/t:T tabs", p =>
		{
			p.transform.Find("f").GetComponent<SimpleScroller2>().scrollRect = (RectTransform)p.lbh.transform;
			p.transform.Find("t").GetComponent<SimpleScroller2>().scrollRect = (RectTransform)p.lbh_other.transform;
		});
		var printer = Open<UI_Printer>();
		printer.Init();
		Transform Cell(int row, string path) => Row(printer.lbh, row).Find(path);
		Equal(("bee", "?", "99/5"), (Str(Cell(0, "speciesContainer")), Str(Cell(1, "speciesContainer")), Str(printer.nurniesQuantity.transform)));
		True(Cell(0, "common/new").gameObject.activeSelf);
		printer.tabs.SelectTab(1);
		Equal((2, "99/100"), (printer.lbh_other.uiList.items.Length, Str(printer.nurniesQuantity.transform)));
		Pick(printer.lbh_other, 1);
		Equal("This item requires 100 nurnies", Error());
		InventoryManager.PlayerInv().Add(nurny, 1);
		Pick(printer.lbh_other, 1);
		Equal("Print <color=#FFC02B>t3</color> for <color=#FFC02B>100</color> nurnies?", UI_ConfirmationDialog.instance.text.text);
		UI_ConfirmationDialog.instance.Yes();
		True(InventoryManager.PlayerInv().NumberOfThisItem(nurny) == 0 && printer.closing);
	}
}
