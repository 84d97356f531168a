/*
 * Opens the task list panel when a primary-button interaction completes. It is always
 * interactable, with a fixed stand distance of 1 and no stand requirement.
 */
using UnityEngine;

public class TinstleTaskLauncher : MonoBehaviour, IInteractable, IStandHelper
{
	public bool CanBeInteractedWith()
	{
		return true;
	}

	public void DetermineAction(PlayerInteraction i)
	{
		if (i.btnPress == 0)
		{
			i.completeAction += this.OpenTinstleTaskList;
		}
	}

	public void OpenTinstleTaskList(PlayerInteraction i)
	{
		ManagerSingleton<UIManager>.I().GetPanel<UI_TinstleTasks_New>(null, 0).Init();
	}

	public string[] FetchHeaders()
	{
		return new string[0];
	}
	public NumberLibrary.MinMax GetStandDistance()
	{
		return new NumberLibrary.MinMax(1f, 1f);
	}

	public PlayerInteraction.StandRequirement GetStandRequirement()
	{
		return PlayerInteraction.StandRequirement.none;
	}
}
