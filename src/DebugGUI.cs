using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Debug and recovery helpers: report a caught exception, restart the game from its first scene.
/// </summary>
public static class DebugGUI
{
	public const string firstScene = "GameLoader";

	public static void OobletsException(string message, Exception e)
	{
		Debug.LogError(message);
		Debug.LogException(e);
	}

	/// <summary>
	/// Starts the game over: the UI is cleared and the first scene loaded.
	/// </summary>
	public static void RestartApp()
	{
		if (ManagerSingleton<UIManager>.HasInstance)
		{
			ManagerSingleton<UIManager>.instance.CloseAllPanels();
		}
		SceneManager.LoadScene(firstScene);
	}
}
