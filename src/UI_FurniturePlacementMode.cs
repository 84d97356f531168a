/// <summary>
/// Closes the open furniture placement panel unless none is open or it is already closing.
/// </summary>
public class UI_FurniturePlacementMode : UI_Panel
{
    public static void CloseLatest()
    {
        var panel = ManagerSingleton<UIManager>.I().
            GetOpenPanel<UI_FurniturePlacementMode>();

        if (!panel) return;

        if (panel.closing)
        {
            return;
        }
        panel.BeginClose();
    }
}
