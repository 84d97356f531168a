using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's hand in a battle: one card per move, fanned out by the hand's CardSplayer. Hovering a card selects
/// it; clicking it dances the move (on a pad: left and right select, Select dances). EndTurn ends the player's turn
/// and deals the hand again; FleeBattle runs from the battle. The hand is put away when the battle is over.
/// </summary>
public class UI_BattleShowHand : UI_Panel, IRecordInstance
{
	public static UI_BattleShowHand instance;

	public BattleCardInHand cardPrefab;
	public Transform handRoot;

	public List<BattleCardInHand> cards = new List<BattleCardInHand>();

	public void RecordInstance()
	{
		instance = this;
	}

	public void Init()
	{
		for (int i = 0; i < cards.Count; i++)
		{
			if (cards[i] != null)
			{
				// The card shown is its own copy beside the hand; it goes with it.
				Destroy(cards[i].root.gameObject);
				Destroy(cards[i].gameObject);
			}
		}
		cards.Clear();
		List<MoveInBattle> hand = ManagerSingleton<BattleHandler>.I().hand;
		for (int i = 0; i < hand.Count; i++)
		{
			BattleCardInHand card = Instantiate(cardPrefab, handRoot);
			card.gameObject.SetActive(true);
			card.Init(hand[i], handRoot);
			cards.Add(card);
		}
		handRoot.GetComponent<CardSplayer>().Refresh();
	}

	void Update()
	{
		if (closing)
			return;
		if (!BattleHandler.currentlyInBattle)
		{
			BeginClose();
			return;
		}
		InputController con;
		Rewired.Player player;
		InputController.GetInputObjects(out con, out player);
		if (con.FleeBattleBtn(player))
		{
			ManagerSingleton<BattleHandler>.I().Flee();
		}
		else if (con.EndTurnBtn(player))
		{
			ManagerSingleton<BattleHandler>.I().EndTurn();
			if (BattleHandler.currentlyInBattle)
				Init();
		}
		else if (!con.UsingMouse())
		{
			// Without a mouse, left and right pick a card of the hand and Select dances it.
			int step = (int)con.UIHorizontalBtn(player);
			BattleCardInHand picked = BattleCardInHand.selectedCard;
			if (step != 0)
				SelectNext(step);
			else if (con.ConfirmBtnDown(player) && picked != null && picked.state == BattleCardInHand.CardState.selected)
				ThisCardWasClickedOn(picked);
		}
	}

	void SelectNext(int step)
	{
		List<BattleCardInHand> inHand = cards.FindAll(c => c != null && c.state != BattleCardInHand.CardState.hidden);
		if (inHand.Count == 0)
			return;
		int i = inHand.IndexOf(BattleCardInHand.selectedCard);
		i = i == -1 ? 0 : (i + step + inHand.Count) % inHand.Count;
		ThisCardWasSelected(inHand[i]);
		inHand[i].SetState(BattleCardInHand.CardState.selected);
	}

	/// <summary>
	/// The selected card's tooltip is put away with the hand.
	/// </summary>
	public override void OnPanelIsClosing()
	{
		if (UI_BattleCardTooltip.instance != null)
			UI_BattleCardTooltip.instance.BeginClose();
	}

	public void ThisCardWasSelected(BattleCardInHand card)
	{
		BattleCardInHand.selectedCard = card;
		ManagerSingleton<BattleHandler>.I().ChosenCardChanged();
	}

	/// <summary>
	/// Dances the card's move; a card that was danced is put away, and the others are redrawn, since fewer
	/// beats may be left for them.
	/// </summary>
	public void ThisCardWasClickedOn(BattleCardInHand card)
	{
		if (!ManagerSingleton<BattleHandler>.I().PerformMove(card.move))
			return;
		card.SetState(BattleCardInHand.CardState.hidden);
		handRoot.GetComponent<CardSplayer>().Refresh();
		for (int i = 0; i < cards.Count; i++)
		{
			if (cards[i] != null && cards[i] != card)
				cards[i].Refresh();
		}
	}
}
