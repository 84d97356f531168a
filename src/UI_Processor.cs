using UnityEngine;

/// <summary>
/// The processor's panel texts and rules shared with the other item panels.
/// </summary>
public class UI_Processor : UI_Panel
{
	public static TextObject addTooltip;
	public static TextObject fullPockets;
	public static TextObject oobletIsBusy;

	public static void LocalizeStrings()
	{
		addTooltip = TextObject.Create("UI_Processor/addTooltip", "add");
		fullPockets = TextObject.Create("UI_Processor/fullPockets", "Your pockets are full!");
		oobletIsBusy = TextObject.Create("UI_Processor/oobletIsBusy", "That ooblet is already busy!");
	}

	/// <summary>
	/// True, with a tip to the player, when the ooblet already works in a coop or a processor.
	/// </summary>
	public static bool BusyOoblet(OobletStats oob)
	{
		if (!oob.AssignedToCoopOrProcessor())
		{
			return false;
		}
		ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(oobletIsBusy.ToString());
		return true;
	}
}
