/*
 * Fills the inventory panel with a stack of two Caroots and 250 money, then checks the cell grid,
 * the money label, a refresh and the held state after a click.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Xunit.Assert;

public class NewInventoryRendererTests : SpawnedPlayerTest
{
	[Fact]
	public void TheInventoryPageLaysOutTheCells()
	{
		Inv().Add(Item("Caroot"), 2);
		IM.money = 250;
		UIManager.I().GetPanel<UI_Inventory>().Init();
		NewInventoryRenderer r = UI_Inventory.instance.invRend;
		GameObject[] c = r.lbh.uiList.items;
		Equal(Inv().itms.Count, c.Length);
		// Cell 4 sits at x 400 and cell 5 goes back to x 0 one row down, so the cells run in rows
		// of five spaced 100 apart.
		Equal(new[] { new Vector2(400, 0), new Vector2(0, -100) }, new[] { 4, 5 }.Select(i => ((RectTransform)c[i].transform).anchoredPosition));
		Equal("2", c[0].GetComponentInChildren<TMP_Text>(true).text);
		Same(Item("Caroot").Sprite, c[0].transform.Find("btn/icon").GetComponent<Image>().sprite);
		Equal("250 Gummies", UI_Inventory.instance.moneyText.text);
		IM.money = 400;
		UI_Inventory.RefreshIfInstanced();
		Equal(400, IM.money);
		Click(c[0]);
		Same(Inv().itms[0], UI_DepositTest.heldCell);
		// Picking a cell up dims its icon to a quarter alpha.
		Equal(0.25f, r.lbh.uiList.items[0].transform.Find("btn/icon").GetComponent<Image>().color.a);
	}
}
