/*
 * Shows the pre-battle panel. Init_Attack stores the plan and writes the opponent count into the
 * header. Confirm starts the battle through BattleHandler and opens the hand panel, while Cancel
 * sets playerCancelledBattle on OobletManager. Both end the plan's preview and close the panel,
 * and both ignore input while the panel is opening or closing.
 */
using TMPro;
using UnityEngine;

/// <summary>
/// Before a battle: shows who the player will face, and starts the battle or backs out of it.
/// </summary>
public class UI_BattlePlanner : UI_Panel, IRecordInstance
{
	public static UI_BattlePlanner instance;

	public TMP_Text header;
	public BattlePlan plan;

	public static TextObject attackHeader;
	public static TextObject needOoblets;

	public void RecordInstance()
	{
		instance = this;
	}

	public static void LocalizeStrings()
	{
		attackHeader = TextObject.Create("UI_Battle/attackHeader", "Dance battle against {0} ooblets!");
		needOoblets = TextObject.Create("UI_Battle/needOoblets", "You don't have an Ooblet to battle with!");
	}

	public void Init_Attack(BattlePlan p)
	{
		plan = p;
		// Loads the texts on first use, so the header works even if LocalizeStrings was never
		// called. ConfirmBtn relies on this same call for needOoblets.
		if (attackHeader == null)
			LocalizeStrings();
		if (header != null)
			header.text = attackHeader.ToString(p.opponents.Count.ToString());
	}

	public void ConfirmBtn()
	{
		if (closing || opening)
			return;
		// Without follow babies the panel stays open and the preview keeps running, so the player
		// can still cancel.
		if (!ManagerSingleton<OobletManager>.I().PlayerHasFollowBabies(false))
		{
			ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(needOoblets.ToString());
			return;
		}
		plan.EndPreview();
		ManagerSingleton<BattleHandler>.I().BeginBattle(plan);
		ManagerSingleton<UIManager>.I().GetPanel<UI_BattleShowHand>().Init();
		BeginClose();
	}

	public void CancelBtn()
	{
		if (closing || opening)
			return;
		ManagerSingleton<OobletManager>.I().playerCancelledBattle = true;
		plan.EndPreview();
		BeginClose();
	}

	void Update()
	{
		if (closing || opening)
			return;
		// The cancel button counts only while this panel is the top modal, so a panel opened over
		// it gets the press.
		if (ManagerSingleton<UIManager>.I().highestModal != this)
			return;
		InputController.GetInputObjects(out InputController ic, out Rewired.Player p);
		if (ic.CancelBtn(p))
			CancelBtn();
	}
}
