using System.Linq;
using UnityEngine;
using Xunit;
using Mode = PlaceItemHelper.EditMode;

public class UI_DecorModeTooltipsTests : G3Test
{
	readonly UI_DecorModeTooltips hints;

	public UI_DecorModeTooltipsTests()
	{
		View<UI_DecorModeTooltips>(v =>
		{
			v.gameObject.AddComponent<Canvas>();
			v.tooltipsRoot = C<RectTransform>("hints", v.transform);
			(v.deleteTooltip, v.editTooltip) = (Go("hints/delete", v.transform), Go("hints/edit", v.transform));
			(v.rotateTooltip, v.placeTooltip) = (Go("hints/rotate", v.transform), Go("hints/place", v.transform));
		});
		hints = UIManager.I().GetPanel<UI_DecorModeTooltips>();
	}

	void Shown(string names, Vector3 at)
	{
		Frames(1);
		Assert.Equal(names, string.Join(",", hints.tooltipsRoot.Cast<Transform>().Where(c => c.gameObject.activeSelf).Select(c => c.name)));
		Assert.Equal(UIManager.I().ScreenPosition(at, true, hints.GetComponent<Canvas>()), hints.tooltipsRoot.anchoredPosition);
	}

	[Fact]
	public void Hints_FitModeAndTarget()
	{
		var helper = PlaceItemHelper.I();
		(helper.selectionCandidate = new GameObject("chair").transform).position = new Vector3(2, 0, 3);
		Shown("delete,edit", new Vector3(2, 0, 3));

		helper.mode = Mode.place;
		(helper.unSnappedCursor = new GameObject("cursor").transform).position = new Vector3(1.2f, 0, 0.9f);
		Shown("rotate,place", helper.SnappedPosition(new Vector3(1.2f, 0, 0.9f)));

		(helper.mode, helper.selectionCandidate) = (Mode.select, null);
		Shown("", Vector3.one * -1000);
	}

	[Fact]
	public void Decorate_EntersSelectMode_CloseCloses()
	{
		Press("Decorate");
		Assert.Equal(GameManager.GameState.furniturePlacement, GameManager.I().currentState);
		UI_DecorModeTooltips.Close();
		Assert.True(hints.closing);
	}
}
