using UnityEngine;
using Xunit;
using static Xunit.Assert;

public class UI_OobnetMessageTests : G6Test
{
	[Fact]
	public void ButtonWorksOnlyInView()
	{
		var page = new GameObject("page").AddComponent<UI_OobnetMessage>();
		Build(page, page, "scroller=mask interactableButton=mask/b");
		var button = (RectTransform)page.interactableButton.transform;
		button.sizeDelta = new Vector2(10, 10);
		button.anchoredPosition = new Vector2(0, 80);
		Frames(1);
		True(page.interactableButton.interactable);
		button.anchoredPosition = new Vector2(0, -80);
		Frames(1);
		False(page.interactableButton.interactable);
	}
}
