using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Xunit.Assert;

public class UI_WardrobeTests : G7Legacy
{
	readonly WearableItem shirt = Wear("shirt", WearableType.top), outfit = Wear("outfit", WearableType.top, true),
		pants = Wear("pants", WearableType.bottoms), boots = Wear("boots", WearableType.boots);

	UI_Wardrobe Wardrobe(int tab, params WearableItem[] worn)
	{
		InventoryManager.I().clothingInventory.AddRange(new[] { shirt, outfit, pants });
		InventoryManager.I().wornItems.AddRange(worn);
		UI_Wardrobe.lastTab = tab;
		MetaManager.I().UserPrefs().controlMode = 0;
		Describers();
		View<UI_GenericModal>();
		var v = View<UI_Wardrobe>();
		v.wardrobeLbh = List(v, "wardrobe", row => { Row(row); Add<AltButtonJuice2>(row, "btn"); Add<RectTransform>(row, "check"); });
		v.wornItemsLbh = List(v, "worn", Row);
		v.tabs = Add<UI_Tabs>(v, "tabs");
		v.tabs.lbh = List(v, "tabs", row => Add<TMPro.TextMeshProUGUI>(row, "name"));
		var wardrobe = Open<UI_Wardrobe>();
		wardrobe.Init();
		Frames(3);
		return wardrobe;
	}

	static void Row(Transform row)
	{
		Add<ToolTippableUI>(row, "btn");
		Add<Image>(row, "btn/icon");
	}

	static string Shown(ListBehaviourHandler list) => string.Join(",", list.uiList.items.Select(r =>
		r.transform.Find("btn/icon").GetComponent<Image>().sprite.name + (r.transform.Find("check")?.gameObject.activeSelf == true ? "*" : "")));

	[Fact]
	public void Init_ShowsTheLastTab_TabsFilter()
	{
		var w = Wardrobe(2, boots, pants);
		Equal("pants*|pants|boots,pants", Shown(w.wardrobeLbh) + "|" + UI_FloatingItemDescriber.instance.describer.header.text + "|" + Shown(w.wornItemsLbh));
		w.tabs.SelectTab(3);
		Equal("outfit", Shown(w.wardrobeLbh));
		w.tabs.SelectTab(0);
		Equal("shirt,outfit,pants*,boots*", Shown(w.wardrobeLbh));
		Equal(0, UI_Wardrobe.lastTab);
	}

	[Fact]
	public void SubmitWearsAndUnwears()
	{
		var w = Wardrobe(1, pants);
		w.tabs.SelectTab(3);
		w.wardrobeLbh.Submit(Row(w.wardrobeLbh, 0));
		Equal(new[] { outfit }, InventoryManager.I().wornItems);
		Equal("outfit*", Shown(w.wardrobeLbh));
		NotNull(w.playerHook.Find("wearEffect(Clone)"));
		w.wardrobeLbh.Submit(Row(w.wardrobeLbh, 0));
		Empty(InventoryManager.I().wornItems);
		Equal(130f, w.wornItemRoot.sizeDelta.y);
		Equal(1, Stats.Statistics.I().GetCountOfAction(Stats.ActionType.changeClothing));
	}

	[Fact]
	public void DrawsThePlayer_CancelCloses()
	{
		var w = Wardrobe(0, pants);
		w.wornItemsLbh.Submit(Row(w.wornItemsLbh, 0));
		Empty(InventoryManager.I().wornItems);
		True(w.playerHook.GetChild(0).gameObject.activeSelf);
		Press("Cancel");
		True(w.closing && UI_GenericModal.instance.closing);
	}
}
