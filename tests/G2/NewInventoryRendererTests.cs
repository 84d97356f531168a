using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Xunit.Assert;

public class NewInventoryRendererTests : G2OldTest
{
	[Fact]
	public void Refresh_LaysOutTheCellsAndMoney()
	{
		lib.numberlibrary.hotbarSize = 7;
		Inv().Resize(15);
		Inv().Add(Item("turnip"), 2);
		Item("GummiesItem");
		IM.money = 250;
		var r = new GameObject("inv").AddComponent<NewInventoryRenderer>();
		r.lbh = List(r.transform, "btn/amt_bg");
		Kid<Image>(r.lbh.uiList.sourceItem.transform, "btn/icon");
		Kid<TMP_Text>(r.lbh.uiList.sourceItem.transform, "btn/amt_bg/amt");
		r.grid = r.lbh.gameObject.AddComponent<CustomGridLayoutGroup>();
		r.grid.gridMode = CustomGridLayoutGroup.GridMode.customList;
		r.hotbarbg = r.invbg = (RectTransform)Kid(r.transform, "bg");
		UI_DepositTest.heldCell = Inv().itms[0];
		r.Init();
		r.Refresh(true);
		UI_DepositTest.heldCell = null;
		Equal(new Vector2(525, 225), r.invbg.sizeDelta);
		GameObject[] c = r.lbh.uiList.items;
		Equal(new[] { new Vector2(0, -100), new Vector2(0, -250), new Vector2(550, 22) },
			new[] { 5, 7, 15 }.Select(i => ((RectTransform)c[i].transform).anchoredPosition));
		Equal(new[] { "2", "250" }, new[] { 0, 15 }.Select(i => c[i].GetComponentInChildren<TMP_Text>(true).text));
		Equal(0.25f, c[0].GetComponentInChildren<Image>().color.a);
	}
}
