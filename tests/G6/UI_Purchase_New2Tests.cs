using UnityEngine;
using static Xunit.Assert;

public class UI_Purchase_New2Tests : G6Legacy
{
	UI_Purchase_New2 dialog;
	ShopInventory.ShopItem stock;
	PurchaseHook hook;
	InventoryManager inv => InventoryManager.I();

	void OpenDialog(CollectableItem item, int quantity, bool multi, int money)
	{
		if (dialog == null)
		{
			(ItemLibrary.Get().gummy = Item("gummy")).dispName_p = "gummies";
			View<UI_Purchase_New2>("singlePrice=p buyBtn=b b/t:C moreBtn=m lessBtn=l g:MyContentSizeFitter multiPurchaseGrp=g/m shopItemGrp=f onSale=f"
				+ " describer describer.header=h describer.description=d describer.tagText=d quantitytxt=n playerMoney=$ gummiesIcon=i"
				+ " icon fitter currencySprites=c furnitureWarning=w");
			hook = new GameObject().AddComponent<PurchaseHook>();
			dialog = Open<UI_Purchase_New2>();
		}
		inv.money = money;
		var goods = new GameObject().AddComponent<PurchaseableItem>();
		(goods.hook, goods.sellItem) = (hook, stock = new ShopInventory.ShopItem { item = item, quantity = quantity, multiBuy = multi });
		dialog.Init(goods);
	}

	[Xunit.Fact]
	public void StepsQuantityWithinStock_BuyPaysGivesRestocksLogs()
	{
		var lamp = Item("lamp", 5);
		GameManager.I().currentScene = SceneTag.cafe;
		OpenDialog(lamp, 3, true, 100);
		Equal(("100 gummies", "10", "lamp", true), (dialog.playerMoney.text, Str(dialog.singlePrice), dialog.describer.header.text, dialog.lessBtn.IsDisabled()));
		for (int i = 0; i < 3; i++) dialog.IncreaseQuantity();
		Equal(("3", "Only 3 available!"), (dialog.quantitytxt.text, Error()));
		dialog.DecreaseQuantity();
		dialog.Buy();
		Equal((80, 2, 1, 2), (inv.money, InventoryManager.PlayerInv().NumberOfThisItem(lamp), stock.quantity, Stats.Statistics.I().GetCountOfAction(Stats.ActionType.buyFromDubble)));
		True(hook.GetComponentInChildren<PurchaseableItem>().sellItem == stock && dialog.closing);
	}

	[Xunit.Fact]
	public void Buy_Refusals()
	{
		string Try(CollectableItem item, int money)
		{
			OpenDialog(item, 1, false, money);
			dialog.Buy();
			Equal(money, inv.money);
			return Error();
		}
		inv.clothingInventory.Add(Item<WearableItem>("hat"));
		Equal("You already own this!", Try(inv.clothingInventory[0], 99));
		Equal("You can't afford this!", Try(Item("gem", 50), 99));
		for (int i = 0; i < 10; i++) InventoryManager.PlayerInv().Add(Item("rock" + i), 1);
		Equal("Your pockets are full!", Try(Item("stone"), 99));
	}
}
