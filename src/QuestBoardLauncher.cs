using UnityEngine;

/// <summary>
/// The Plennys board in town: the primary button opens its delivery orders, once Plennys runs.
/// </summary>
public class QuestBoardLauncher : MonoBehaviour, IInteractable
{
	public bool CanBeInteractedWith()
	{
		return SystemToggle.PlennysIsActive();
	}

	public void DetermineAction(PlayerInteraction i)
	{
		if (i.btnPress == 0)
		{
			i.completeAction += OpenQuestBoard;
		}
	}

	void OpenQuestBoard(PlayerInteraction i)
	{
		ManagerSingleton<UIManager>.I().GetPanel<UI_QuestBoardQuests>().Init();
	}

	public string[] FetchHeaders()
	{
		return new string[0];
	}
}
