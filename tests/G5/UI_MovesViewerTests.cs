using Xunit;

public class UI_MovesViewerTests : G5Test
{
	[Fact]
	public void Cards_NameUnlockedMoves_CancelOnTop()
	{
		var boogie = Make<BattleMove_New>();
		boogie.visualName = "Boogie";
		var oob = Oob("Bub");
		oob.moveSet.moves = new[] { new OobletStats.MoveSlot { moveObj = boogie, hasBeenUnlocked = true }, new OobletStats.MoveSlot { moveObj = boogie } };
		View<UI_MovesViewer>("", r => r.GetComponent<UI_MovesViewer>().cardRenderers = List(r, "cards", "card:RenderUIMesh nameOfCard_unlocked:C nameOfCard_locked:C"));
		var viewer = Open<UI_MovesViewer>(v => v.Init(oob));
		var cards = viewer.cardRenderers.uiList.items;
		Assert.Equal(("Bub's dance moves", 2, viewer.oobletHook), (viewer.header.text, cards.Length, oob.UIOoblet().transform.parent));
		Assert.Equal(("Boogie", false, "?", false), (Txt(cards[0].transform, "nameOfCard_unlocked"), On(cards[0].transform, "nameOfCard_locked"), Txt(cards[1].transform, "nameOfCard_locked"), On(cards[1].transform, "nameOfCard_unlocked")));
		View<UI_GenericModal>();
		var above = Open<UI_GenericModal>();
		Press("Cancel");
		Assert.False(viewer.closing);
		above.BeginInstantClose();
		var card = viewer.GetComponentInChildren<RenderUIMesh>();
		Press("Cancel");
		Assert.True((viewer == null || viewer.closing) && !card.IsRendered());
	}
}
