using SoldeNix;
using SoldeNix.PlatformServices;
using UnityEngine;

/// <summary>
/// The game's start-up, run by the player before the first scene: registers the platform's services that the game
/// looks up through ServiceLocator, marks them up, has DataManager open the game's data, builds the
/// game's localised strings and applies the player's stored preferences.
/// </summary>
public static class GameStartup
{
	[RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
	static void StartServices()
	{
		ServiceLocator.RegisterService<IPlatform>(new PCPlatform());
		ServiceLocator.RegisterService<IUserService>(new PCUserService());
		ServiceLocator.RegisterService(new ServiceManager());
		ServiceLocator.RegisterService(new SceneService());
		ServiceLocator.IsInitialized = ServiceLocator.ServiceInitializationStatus.Completed;
		QuestLibrary.servicesAndGameRunning = true;
		if (ServiceSingleton<DataManager>.I().DataLibrary == null)
		{
			Debug.LogError("GameStartup: no DataLibrary in Resources");
		}
		TextLibrary.LocalizeStrings_Glob();
		MetaManager.I().LoadUserSettings();
	}
}
