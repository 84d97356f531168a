using UnityEngine;

/// <summary>
/// Asks whether to leave the minigame. While it is open the minigame takes no move input.
/// </summary>
public class UI_QuitMinigame : UI_Panel, IRecordInstance
{
    public static UI_QuitMinigame instance;

    public void RecordInstance()
    {
        instance = this;
    }

    private void Update()
    {
        if (closing || opening)
            return;

        InputController.GetInputObjects(out InputController input, out Rewired.Player player);
        if (input.CancelBtn(player))
        {
            BeginClose();
        }
    }

    public void QuitBtn()
    {
        BeginClose();
        ManagerSingleton<Minigames.ArcadeMinigamesManager>.I().ExitMinigame();
    }

    public void ContinueBtn()
    {
        BeginClose();
    }
}
