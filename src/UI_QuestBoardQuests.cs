/*
 * Runs the quest board panel, which holds a QuestBoardQuestsComponent. Init can block
 * interactions, then it initialises the component. While the panel is topmost and not closing,
 * Update maps cancel to closing the panel and the menu action to cancelling the selected quest;
 * both can fire in the same frame. LocalizeStrings fills the public messages.
 */
using UnityEngine;
using Laundromat_Classes.Save;

public class UI_QuestBoardQuests : UI_Panel, IRecordInstance
{
	public static UI_QuestBoardQuests instance;

	public static TextObject maxMessage;
	public static TextObject conf1;
	public static TextObject error1;
	public static TextObject error2;
	public static TextObject conf2;
	public static TextObject conf3;
	public static TextObject fromWhomPrefix;

	public QuestBoardQuestsComponent questBoardComponent;

	public void RecordInstance()
	{
		instance = this;
	}

	/// <summary>
	/// Ends every RenderUIMesh under the panel with a 0.05 argument as it closes.
	/// </summary>
	public override void OnPanelIsClosing()
	{
		RenderUIMesh[] icons = GetComponentsInChildren<RenderUIMesh>();
		foreach(RenderUIMesh renda in icons)
		{
			renda.End(0.05f);
		}
	}

	public static void LocalizeStrings()
	{
		maxMessage = TextObject.Create("UI_Quests/plennysMaxMessage", "You can currently accept <voffset=-0.15em><size=150%>{0}<size=100%><voffset=-0em> orders at a time");
		conf1 = TextObject.Create("UI_Quests/plennysConfirmation1", "Deliver goods and receive payment?");
		error1 = TextObject.Create("UI_Quests/plennysError1", "You don't even have the items for this order...");
		error2 = TextObject.Create("UI_Quests/plennysError2", "You've already accepted {0} of these!");
		conf2 = TextObject.Create("UI_Quests/plennysConfirmation2", "Cancel order?");
		conf3 = TextObject.Create("UI_Quests/plennysConfirmation3", "Accept?");
		fromWhomPrefix = TextObject.Create("UI_Quests/plennysFromWhom", "FROM: {0}");
	}

	/// <summary>
	/// When allowInteractions is false, interactions are blocked before the component initialises.
	/// </summary>
	public void Init(bool allowInteractions = true)
	{
		if(!allowInteractions)
		{
			BlockInteractions();
		}
		questBoardComponent.Init();
	}

	public void Update()
	{
        if(ManagerSingleton<UIManager>.I().highestModal != this)
        {
            return;
        }
		// Once closing has started, input is ignored, so cancel and the menu action cannot act
		// again.
		if(closing)
		{
			return;
		}
		
		InputController.GetInputObjects(out var ctrllr, out var plr);
		if(ctrllr.CancelBtn(plr))
		{
			BeginClose();
		}
		if(ctrllr.MenuActionBtn(plr))
		{	
			questBoardComponent.CancelSelectedQuest();
		}
	}
}
