using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Accessories_WornTests : G0Test
{
	readonly OobletStats oob = new OobletStats();
	readonly OobletAccessory wand = New<OobletAccessory>();

	Transform[] Rows(bool limbs = true)
	{
		var species = New<OobletSpeciesData>();
		(data.oobletLibrary.speciesData, species.noHands, species.noLegs) = (new[] { species }, !limbs, !limbs);
		(wand.dispName, wand.sprite) = ("Star Wand", Blank<Sprite>("star"));
		oob.accessories.Add(wand);
		var p = new GameObject("worn").AddComponent<Accessories_Worn>();
		Transform row = Add<ContainedText>(p, "list/row/type").transform.parent;
		Add<TextMeshProUGUI>(row, "type");
		Add<ListBehaviourHandler_Element>(row, "btn").gameObject.AddComponent<ToolTippableUI>();
		Add<Image>(row, "btn/img");
		Add<UI_List>(p, "list").sourceItem = Add<RectTransform>(row, "empty").parent.gameObject;
		p.wornLbh = Add<ListBehaviourHandler>(p, "list");
		p.Init(oob);
		return System.Array.ConvertAll(p.wornLbh.uiList.items, i => i.transform);
	}

	[Fact]
	public void Init_ShowsSlots()
	{
		Transform[] r = Rows();
		var tip = r[0].Find("btn").GetComponent<ToolTippableUI>();
		Assert.Equal(("wand", wand.sprite, "Star Wand", "remove"), (r[0].Find("type").GetComponent<ContainedText>().text, r[0].Find("btn/img").GetComponent<Image>().sprite, tip.tooltipMessage, tip.aButton));
		Assert.Equal((true, false), (r[1].Find("empty").gameObject.activeSelf, r[1].Find("btn").gameObject.activeSelf));
		Assert.All(Rows(false), row => Assert.False(row.gameObject.activeSelf));
	}

	[Fact]
	public void Submit_TakesOff_UnlessFull()
	{
		data.numberlibrary.hotbarSize = 1;
		UI_Processor.LocalizeStrings();
		InventoryManager.PlayerInv().Add(New<CollectableItem>());
		Lib<AudioLibrary>();
		View<UI_ErrorTip>(p =>
		{
			p.textContainer = Add<ContainedText>(p, "box");
			(p.textContainer.textComponent, p.textContainer.container) = (Add<TextMeshProUGUI>(p, "box/t"), (RectTransform)p.textContainer.transform);
			Add<NewCancel.NewNewTest>(p, "box/shake");
		});
		var slot = Rows()[0].GetComponentInChildren<ListBehaviourHandler_Element>();
		slot.Click();
		Assert.Equal((wand, "Your pockets are full!"), (oob.accessories[0], UI_ErrorTip.instance.textContainer.textComponent.text));
		InventoryManager.PlayerInv().itms[0].FullyDeplete();
		// The info panel redrawn afterwards (UI_OobletInfoNew, wired in the view) is not built here.
		Record.Exception(() => slot.Click());
		Assert.Equal((0, 1), (oob.accessories.Count, InventoryManager.PlayerInv().HowManyOfThis(wand)));
	}
}
