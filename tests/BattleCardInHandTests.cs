/*
 * Deals the hand of a battle begun with a following bee, then checks each card through its
 * rendered copy. The copy eases toward its card's slot or its inactive anchor. Hovering selects
 * one card and fills the tooltip, and clicking plays the card only during the player's turn. Point
 * fires pointer events at the copy's cardButton rather than at the card itself.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using State = BattleCardInHand.CardState;

public class BattleCardInHandTests : ScenePathTest
{
	// A battle begun with the bee (its two moves) following; the hand as UI_BattleShowHand deals it.
	static UI_BattleShowHand Deal(int controlMode)
	{
		// The control mode is written before BeginBattle and Init, so both see it. The easing test
		// uses mode 0 and the pointer test mode 1.
		MetaManager.I().UserPrefs().controlMode = controlMode;
		OobletStats bee = OobletLibrary.Get().GetTemplate(OobletSpecies.bee).Clone();
		bee.status = OobletStats.Status.following;
		OobletManager.I().MakePlayerOoblet_Existing(bee);
		BattleHandler.I().BeginBattle(new BattlePlan());
		UI_BattleShowHand hand = UIManager.I().GetPanel<UI_BattleShowHand>();
		hand.Init();
		return hand;
	}

	static void Point<T>(BattleCardInHand card, ExecuteEvents.EventFunction<T> e) where T : IEventSystemHandler
	{
		// The pointer event has no event system, which is enough for these handlers.
		ExecuteEvents.Execute(card.root.Find("cardButton").gameObject, new PointerEventData(null), e);
	}

	[Fact]
	public void RenderedCopy_EasesToItsSlotOrAnchor()
	{
		BattleCardInHand card = Deal(0).cards[0];
		Transform copy = card.root;
		// The copy sits under "cards", shows the bee's first move, and its button has no
		// EventTrigger.
		Assert.Equal(("cards", "Buzz", null), (copy.parent.name, copy.GetComponent<UI_BattleMoveRenderer2>().moveName.text, copy.Find("cardButton").GetComponent<EventTrigger>()));
		card.transform.position = new Vector3(80, 0, 0);
		// Thirty frames of 0.05 seconds let the copy catch up with a card moved to x 80. After the
		// card goes inactive, it eases to the inactive anchor instead.
		Frames(30, 0.05f);
		Near(card.transform.position, copy.position);
		card.SetState(State.inactive);
		Frames(40, 0.05f);
		Near(card.inactive.position, copy.position);
	}

	[Fact]
	public void HoverSelectsOne_ClickDances_OnlyInTurn()
	{
		var c = Deal(1).cards;
		Point(c[0], ExecuteEvents.pointerEnterHandler);
		Assert.Equal((c[0].move, c[0]), (BattleHandler.I().chosenMove, UI_BattleCardTooltip.instance.card));
		Assert.Equal("Buzz", UI_BattleCardTooltip.instance.header.text);
		Point(c[1], ExecuteEvents.pointerEnterHandler);
		// Hovering the second card sets it to selected and returns the first to available; the
		// tooltip follows the hovered card.
		Assert.Equal((State.available, State.selected, "Twirl"), (c[0].state, c[1].state, UI_BattleCardTooltip.instance.header.text));
		Point(c[1], ExecuteEvents.pointerClickHandler);
		// A click hides the card, renames it "ignore" and spends a beat, leaving one.
		Assert.Equal((State.hidden, "ignore", 1), (c[1].state, c[1].name, BattleHandler.I().beatsLeft));
		// On the opponent's turn, hovering and clicking leave the card available and the beats at
		// 1.
		BattleHandler.I().battleState_new = BattleHandler.BattleState.opponentTurn;
		Point(c[0], ExecuteEvents.pointerEnterHandler);
		Point(c[0], ExecuteEvents.pointerClickHandler);
		Assert.Equal((State.available, 1), (c[0].state, BattleHandler.I().beatsLeft));
	}
}
