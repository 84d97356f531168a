using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UI_DebugBoxTests : G3Test
{
	public UI_DebugBoxTests()
	{
		Backdrop();
		View<UI_ErrorTip>(v =>
		{
			var t = v.textContainer = Text("tip", v.transform);
			(t.textComponent, t.container) = (t.GetComponent<TMP_Text>(), (RectTransform)t.transform);
			t.gameObject.AddComponent<NewCancel.NewNewTest>();
		});
		View<UI_DebugBox>(v =>
		{
			v.lbh = List(v.transform, item => { Go("btn", item, typeof(Image), typeof(Button)); C<TMP_Text>("btn/text", item); });
			v.btnColors = new[] { Color.red, Color.green };
		});
		Call(typeof(UI_DebugBox), "Open");
	}

	static GameObject[] Items() { return UI_DebugBox.instance.lbh.uiList.items; }
	static string[] Rows() { return Items().Select(i => i.GetComponentInChildren<TMP_Text>().text).ToArray(); }
	static void Choose(string row) { UI_DebugBox.instance.lbh.Submit(Items()[System.Array.IndexOf(Rows(), row)]); }

	[Fact]
	public void Open_ListsCommands_GummiesLevelsItems_Unknown()
	{
		Assert.Equal(("scenes", "add item"), (Rows()[0], Rows()[2]));

		CollectableItem planklet = Item("planklet");
		planklet.referenceUUID = "b43e0fcb64ae6d84caca39c9d102b6da";
		foreach (string c in new[] { "1000 gummies", "level up player", "planklets", "short debug cheat" }) Choose(c);
		Assert.Equal((1000, 1, 10, true), (InventoryManager.I().money, InventoryManager.I().playerLevel, Held(planklet), UI_DebugBox.shortDebugCheat));
		UI_DebugBox.shortDebugCheat = false;
		Choose("port forward");
		Assert.Equal("unknown", UI_ErrorTip.instance.textContainer.text);
	}
}
