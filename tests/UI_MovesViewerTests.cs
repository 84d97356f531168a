/*
 * Checks the dance-move viewer for one ooblet with two move slots, only the first unlocked. Init
 * builds one card per slot and parents the ooblet's UI model under the viewer's hook. The locked
 * card shows "?" with its unlocked name hidden, and Cancel closes the viewer and stops the card
 * mesh rendering.
 */
using UnityEngine;
using Xunit;

public class UI_MovesViewerTests : OobletsAndFurnitureTest
{
	[Fact]
	public void Cards_NameUnlockedMoves_CancelCloses()
	{
		var oob = Oob("Bub");
		oob.moveSet.moves = new[] { new OobletStats.MoveSlot { moveObj = Resources.Load<BattleMove_New>("Moves/Buzz"), hasBeenUnlocked = true }, new OobletStats.MoveSlot { moveObj = Resources.Load<BattleMove_New>("Moves/Twirl") } };
		var viewer = Get<UI_MovesViewer>();
		viewer.Init(oob);
		Frames(3);
		var cards = viewer.cardRenderers.uiList.items;
		Assert.Equal(("Bub's dance moves", 2, viewer.oobletHook), (viewer.header.text, cards.Length, oob.UIOoblet().transform.parent));
		Assert.Equal(("Buzz", "?", false), (cards[0].GetComponentInChildren<ContainedText>().text, cards[1].transform.Find("nameOfCard_locked").GetComponent<ContainedText>().text, On(cards[1], "nameOfCard_unlocked")));
		// The card mesh is captured before closing so its rendering can still be checked after the
		// panel goes.
		var card = viewer.GetComponentInChildren<RenderUIMesh>();
		Press("Cancel");
		Assert.True((viewer == null || viewer.closing) && !card.IsRendered());
	}
}
