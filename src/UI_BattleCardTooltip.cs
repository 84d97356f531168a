using TMPro;

/// <summary>
/// Tells what the selected battle card does: its name, description, beats and turns.
/// </summary>
public class UI_BattleCardTooltip : UI_Panel, IRecordInstance
{
	public static UI_BattleCardTooltip instance;

	public TMP_Text header;
	public TMP_Text body;
	public TMP_Text cost;

	public BattleCardInHand card;

	public void RecordInstance()
	{
		instance = this;
	}

	public void Init(BattleCardInHand c)
	{
		card = c;
		MoveInBattle m = c.move;
		if (header != null)
			header.text = m.move.visualName_obj;
		if (body != null)
			body.text = m.move.GetDescription(m, m.level);
		if (cost != null)
		{
			int turns = m.move.OccupiesOobletForTurns(m);
			cost.text = m.GetBeatsCost().ToString() + (turns > 0 ? " / " + turns.ToString() : "");
		}
	}
}
