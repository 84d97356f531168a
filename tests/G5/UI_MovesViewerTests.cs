using Xunit;

public class UI_MovesViewerTests : G5Test
{
	[Fact]
	public void Cards_NameUnlockedMoves_CancelCloses()
	{
		var boogie = Make<BattleMove_New>();
		boogie.visualName = "Boogie";
		var oob = Oob("Bub");
		oob.moveSet.moves = new[] { new OobletStats.MoveSlot { moveObj = boogie, hasBeenUnlocked = true }, new OobletStats.MoveSlot { moveObj = boogie } };
		View<UI_MovesViewer>("", r => r.GetComponent<UI_MovesViewer>().cardRenderers = List(r, "cards", "card:RenderUIMesh nameOfCard_unlocked:C nameOfCard_locked:C"));
		var viewer = Open<UI_MovesViewer>(v => v.Init(oob));
		var cards = viewer.cardRenderers.uiList.items;
		Assert.Equal(("Bub's dance moves", 2, viewer.oobletHook), (viewer.header.text, cards.Length, oob.UIOoblet().transform.parent));
		Assert.Equal(("Boogie", "?", false), (Txt(cards[0], "nameOfCard_unlocked"), Txt(cards[1], "nameOfCard_locked"), On(cards[1], "nameOfCard_unlocked")));
		var card = viewer.GetComponentInChildren<RenderUIMesh>();
		Press("Cancel");
		Assert.True((viewer == null || viewer.closing) && !card.IsRendered());
	}
}
