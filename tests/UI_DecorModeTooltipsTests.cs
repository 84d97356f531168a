/*
 * Checks which decorating hints are active and where they sit on screen. Shown compares two
 * things: the comma-joined names of the active children of tooltipsRoot, in child order, and the
 * anchored position the UI manager computes for a world point. The first test walks through a
 * selected chair, a placement cursor and an empty selection. The second test enters decorating
 * through the Decorate input and then closes the hints.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Mode = PlaceItemHelper.EditMode;

public class UI_DecorModeTooltipsTests : UIReadyTest
{
	UI_DecorModeTooltips hints;

	void Shown(string names, Vector3 at)
	{
		// The panel gets one frame to react to the mode and target set before the call.
		Frames(1);
		Assert.Equal(names, string.Join(",", hints.tooltipsRoot.Cast<Transform>().Where(c => c.gameObject.activeSelf).Select(c => c.name)));
		Assert.Equal(UIManager.I().ScreenPosition(at, true, hints.GetComponent<Canvas>()), hints.tooltipsRoot.anchoredPosition);
	}

	[Fact]
	public void Decorating_HintsFitModeAndTarget()
	{
		(GameManager.I().currentScene, GameManager.I().currentState) = (SceneTag.playerHouse, GameManager.GameState.normal);
		WorldItemManager.I().playerHouse.repaired = true;
		PlaceItemHelper.TryEdit();
		hints = UI_DecorModeTooltips.instance;
		var helper = PlaceItemHelper.I();
		(helper.selectionCandidate = new GameObject("chair").transform).position = new Vector3(2, 0, 3);
		Shown("delete,edit", new Vector3(2, 0, 3));

		helper.mode = Mode.place;
		helper.unSnappedCursor.position = new Vector3(1.2f, 0, 0.9f);
		// In place mode the hints sit at the snapped cursor position, not at the raw 1.2, 0.9
		// point.
		Shown("rotate,place", helper.SnappedPosition(new Vector3(1.2f, 0, 0.9f)));

		(helper.mode, helper.selectionCandidate) = (Mode.select, null);
		// In select mode with no candidate, no hint is active, so the joined names are empty and
		// the expected position is that of a point at -1000 on every axis.
		Shown("", Vector3.one * -1000);
	}

	[Fact]
	public void Decorate_EntersSelectMode_CloseCloses()
	{
		// As the furniture editor opens it.
		hints = UIManager.I().GetPanel<UI_DecorModeTooltips>(null);
		Press("Decorate");
		Assert.Equal(GameManager.GameState.furniturePlacement, GameManager.I().currentState);
		UI_DecorModeTooltips.Close();
		Assert.True(hints.closing);
	}
}
