/*
 * Forwards UI clicks to the shared InputController. Each method takes no arguments and calls one
 * matching Click_ handler on the ManagerSingleton<InputController>.I() instance.
 */
using UnityEngine;

public class ClickableKey : MonoBehaviour
{
    public void ClickableCancel()
    {
        ManagerSingleton<InputController>.I().Click_CancelBtn();
    }

    public void Clickable_OpenQuestUI()
    {
        ManagerSingleton<InputController>.I().Click_OpenQuestUI();
    }

    public void Clickable_ToggleQuestHUD()
    {
        ManagerSingleton<InputController>.I().Click_ToggleQuestHUD();
    }

    public void Clickable_Grumboire()
    {
        ManagerSingleton<InputController>.I().Click_Grumboire();
    }
}
