using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ListBehaviourHandler_ElementTests : G1Test
{
	[Fact]
	public void ClickOnAnItem_SubmitsThatItemToItsList()
	{
		var list = new GameObject("list").AddComponent<UI_List>();
		GameObject item = Child(list.gameObject, "item");
		Child<Button>(item, "button").gameObject.AddComponent<ListBehaviourHandler_Element>();
		list.items = new[] { item };
		var handler = list.gameObject.AddComponent<ListBehaviourHandler>();
		var submitted = new List<int>();
		handler.submitDelegate = (i, root) => submitted.Add(i);
		handler.FillList(3);
		foreach (GameObject it in list.items)
		{
			var button = it.GetComponentInChildren<Button>();
			button.onClick.AddListener(button.GetComponent<ListBehaviourHandler_Element>().Click);
		}

		Click(list.items[2].GetComponentInChildren<Button>());
		Assert.Equal(new[] { 2 }, submitted);
	}
}
