using TMPro;
using UnityEngine;

/// <summary>
/// Starts a new game: it asks the player's name on the on-screen keyboard, makes the new save, and launches
/// newGameScenario. Cancelling goes back to the start of the game.
/// </summary>
public class UI_SaveFileCreator2 : UI_Panel, IRecordInstance
{
	public static UI_SaveFileCreator2 instance;
	public static TextObject whatsYourName;

	public TMP_Text prompt;
	public StartingScenario newGameScenario;

	public void RecordInstance()
	{
		instance = this;
	}

	public static void LocalizeStrings()
	{
		whatsYourName = TextObject.Create("UI_SaveFileCreator/whatsYourName", "What's your name?");
	}

	void Start()
	{
		prompt.text = whatsYourName.ToString();
		UI_NewOnScreenKeyboard keyboard = ManagerSingleton<UIManager>.I().GetPanel<UI_NewOnScreenKeyboard>(null, 1);
		keyboard.Init("", true);
		keyboard.action += NameChosen;
		keyboard.cancel += Cancelled;
	}

	void NameChosen(string playerName)
	{
		ManagerSingleton<InventoryManager>.I().PlayerName = playerName;
		MetaManager.I().CreateNewSaveFile();
		ServiceSingleton<GameManager>.I().CreateEventChains();
		MetaManager.I().EnterState(MetaManager.MetaManagerState.game);
		BeginClose();
		UI_NewMainMenu.LaunchViaScenario(newGameScenario);
	}

	void Cancelled(string unused)
	{
		BeginClose();
		DebugGUI.RestartApp();
	}
}
