using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using State = BattleCardInHand.CardState;

public class BattleCardInHandTests : G0Test
{
	// As UI_BattleShowHand deals them; each card three levels below the hand.
	BattleCardInHand[] Deal(int controlMode, params string[] moves)
	{
		(data.battleLibrary, MetaManager.I().UserPrefs().controlMode) = (New<BattleLibrary>(), controlMode);
		var battle = BattleHandler.I();
		(battle.battleState_new, battle.beatsLeft) = (BattleHandler.BattleState.playerChooseMove, 3);
		View<UI_BattleCardTooltip>();
		var hand = new GameObject("hand").AddComponent<UI_BattleShowHand>();
		hand.RecordInstance();
		var r = Add<UI_BattleMoveRenderer2>(hand, "cards/card");
		(r.moveName, r.moveDesc, r.actionPoints) = (Add<TextMeshProUGUI>(r, "n"), Add<TextMeshProUGUI>(r, "d"), Add<TextMeshProUGUI>(r, "ap"));
		(r.twoDee_cardBG, r.twoDee_moveNameBG, r.twoDee_moveGraphic) = (Add<Image>(r, "bg"), Add<Image>(r, "nb"), Add<RawImage>(r, "art"));
		Add<Image>(r, "cardButton");
		Add<RectTransform>(r, "confirmPrompt/aButton");
		r.gameObject.SetActive(false);
		var anchor = Add<RectTransform>(hand, "anchor");
		anchor.position = new Vector3(0, 40, 0);
		return moves.Select(name =>
		{
			var move = New<BattleMove_New>();
			(move.visualName, move.levels) = (name, new[] { new BattleMove_New.MoveLevel { ap = 1 } });
			var card = Add<BattleCardInHand>(hand, "fan/slots/" + name);
			(card.prefab, card.discard, card.active, card.inactive, card.selected) = (r.gameObject, anchor, anchor, anchor, anchor);
			card.Init(new MoveInBattle(move, 0, null), null);
			return card;
		}).ToArray();
	}

	static void Point<T>(BattleCardInHand card, ExecuteEvents.EventFunction<T> e) where T : IEventSystemHandler
	{
		ExecuteEvents.Execute(card.root.Find("cardButton").gameObject, new PointerEventData(null), e);
	}

	[Fact]
	public void RenderedCopy_EasesToSlotOrAnchor()
	{
		BattleCardInHand card = Deal(0, "jab")[0];
		Transform copy = card.root;
		Assert.Equal(("cards", "jab", null), (copy.parent.name, copy.GetComponent<UI_BattleMoveRenderer2>().moveName.text, copy.Find("cardButton").GetComponent<EventTrigger>()));
		card.transform.position = new Vector3(80, 0, 0);
		Frames(30, 0.05f);
		Near(card.transform.position, copy.position);
		card.SetState(State.inactive);
		Frames(40, 0.05f);
		Near(card.inactive.position, copy.position);
	}

	[Fact]
	public void HoverSelectsOne_ClickDances_InTurn()
	{
		BattleCardInHand[] c = Deal(1, "jab", "kick");
		Point(c[0], ExecuteEvents.pointerEnterHandler);
		Assert.Equal((c[0].move, c[0]), (BattleHandler.I().chosenMove, UI_BattleCardTooltip.instance.card));
		Point(c[1], ExecuteEvents.pointerEnterHandler);
		Assert.Equal((State.available, State.selected), (c[0].state, c[1].state));
		Point(c[1], ExecuteEvents.pointerClickHandler);
		Assert.Equal((State.hidden, "ignore", 2), (c[1].state, c[1].name, BattleHandler.I().beatsLeft));
		BattleHandler.I().battleState_new = BattleHandler.BattleState.opponentTurn;
		Point(c[0], ExecuteEvents.pointerEnterHandler);
		Point(c[0], ExecuteEvents.pointerClickHandler);
		Assert.Equal((State.available, 2), (c[0].state, BattleHandler.I().beatsLeft));
	}
}
