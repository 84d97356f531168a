using UnityEngine;

/// <summary>
/// The Plennys Plus page of the browser: the delivery orders of the plus board, taken and handed in as on the
/// town's quest board.
/// </summary>
public class UI_OobnetPlennys : UI_OobnetPage, IRecordInstance
{
    public static UI_OobnetPlennys instance;

    public QuestBoardQuestsComponent questBoardComponent;

    public void RecordInstance()
    {
        instance = this;
    }

    public override void Init()
    {
        base.Init();

        UpdateAddressBar(UI_Oobnet_Purchase.plennysAddress.ToString());

        questBoardComponent.isPlennysPlus = true;
        questBoardComponent.Init();
    }

    void Update()
    {
        if (closing || ManagerSingleton<UIManager>.I().highestModal != this)
        {
            return;
        }

        // As on the town's board, the menu-action button cancels the highlighted order.
        InputController.GetInputObjects(out InputController input, out Rewired.Player player);
        if (input.MenuActionBtn(player))
        {
            questBoardComponent.CancelSelectedQuest();
        }
    }
}
