/*
 * Checks the wardrobe. Wardrobe gives three owned garments, adds the worn ones, sets the last tab
 * and control mode 0, then opens and initialises. Tests cover which tab opens, how tabs filter,
 * and wearing and unwearing from the list. They also cover unwearing from the worn list before
 * Cancel closes.
 */
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Xunit.Assert;

public class UI_WardrobeTests : SceneObjectTest
{
	static WearableItem Wear(string name) => (WearableItem)FullItemLibrary.Get().GetItem(name);

	UI_Wardrobe Wardrobe(int tab, params string[] worn)
	{
		InventoryManager.I().clothingInventory.AddRange(new[] { Wear("PajamaTop"), Wear("Overalls"), Wear("PajamaBottoms") });
		InventoryManager.I().wornItems.AddRange(worn.Select(Wear));
		UI_Wardrobe.lastTab = tab;
		MetaManager.I().UserPrefs().controlMode = 0;
		var wardrobe = Open<UI_Wardrobe>();
		wardrobe.Init();
		Frames(3);
		return wardrobe;
	}

	/// <summary>
	/// Each row's icon sprite name, with "*" where the row's check mark is shown.
	/// </summary>
	static string Shown(ListBehaviourHandler list) => string.Join(",", list.uiList.items.Select(r =>
		r.transform.Find("btn/icon").GetComponent<Image>().sprite.name + (r.transform.Find("check")?.gameObject.activeSelf == true ? "*" : "")));

	[Fact]
	public void Init_ShowsTheLastTab_TabsFilter()
	{
		var w = Wardrobe(2, "RainBoots", "PajamaBottoms");
		// Tab 2 lists only the worn pajama bottoms, checked; the worn list holds rain boots and
		// pajama bottoms.
		Equal("pajamaBottoms*|rainBoots,pajamaBottoms", Shown(w.wardrobeLbh) + "|" + Shown(w.wornItemsLbh));
		EventSystem.current.SetSelectedGameObject(Row(w.wardrobeLbh, 0).Find("btn").gameObject);
		Equal("Pajama Bottoms", UI_FloatingItemDescriber.instance.describer.header.text);
		Pick(w.tabs.lbh, 3);
		Equal("overalls", Shown(w.wardrobeLbh));
		Pick(w.tabs.lbh, 0);
		// Tab 0 lists everything with worn pieces checked, including worn rain boots that are not
		// in the owned list, and becomes the remembered tab.
		Equal("pajamaTop,overalls,pajamaBottoms*,rainBoots*", Shown(w.wardrobeLbh));
		Equal(0, UI_Wardrobe.lastTab);
	}

	[Fact]
	public void SubmitWearsAndUnwears()
	{
		var w = Wardrobe(3, "PajamaBottoms");
		Pick(w.wardrobeLbh, 0);
		// Wearing overalls leaves them as the only worn item, the pajama bottoms gone.
		Equal(new[] { Wear("Overalls") }, InventoryManager.I().wornItems);
		Equal("overalls*", Shown(w.wardrobeLbh));
		NotNull(w.playerHook.Find("wearEffect(Clone)"));
		Pick(w.wardrobeLbh, 0);
		Empty(InventoryManager.I().wornItems);
		// With nothing worn, the worn root's height is 130.
		Equal(130f, w.wornItemRoot.sizeDelta.y);
		// Only one changeClothing action is counted across the two picks.
		Equal(1, Stats.Statistics.I().GetCountOfAction(Stats.ActionType.changeClothing));
	}

	[Fact]
	public void DrawsThePlayer_CancelCloses()
	{
		var w = Wardrobe(0, "PajamaBottoms");
		Pick(w.wornItemsLbh, 0);
		Empty(InventoryManager.I().wornItems);
		True(w.playerHook.GetChild(0).gameObject.activeSelf);
		Press("Cancel");
		True(w.closing && UI_GenericModal.instance.closing);
	}
}
