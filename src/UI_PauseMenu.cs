/// <summary>
/// The pause menu, a modal (so the player's controls wait while it is open); its buttons are wired in its view, and
/// cancel or pause closes it.
/// </summary>
public class UI_PauseMenu : UI_Panel, IRecordInstance
{
	public static UI_PauseMenu instance;

	bool armed;

	public void RecordInstance()
	{
		instance = this;
	}

	public void OpenSettings()
	{
		ManagerSingleton<UIManager>.I().GetPanel<UI_Settings>().Init(false);
	}

	public void Quit()
	{
		ManagerSingleton<UIManager>.I().GetPanel<UI_ConfirmationDialog>(null, 1).Init(UI_Settings.quitAlert.ToString());
		UI_ConfirmationDialog.instance.action += MetaManager.I().QuitRoutine;
	}

	void Update()
	{
		// The press that opened the menu is not taken as the one that closes it.
		if (!armed)
		{
			armed = true;
			return;
		}
		if (closing || ManagerSingleton<UIManager>.I().highestModal != this)
		{
			return;
		}
		InputController input;
		Rewired.Player player;
		InputController.GetInputObjects(out input, out player);
		if (input.CancelBtn(player) || input.PauseBtn(player))
		{
			BeginClose();
		}
	}
}
