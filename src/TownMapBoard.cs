using UnityEngine;

/// <summary>
/// The map board in Badgetown: looking at it opens the town map, which places the townsfolk, herds and town tasks
/// between the town's corner markers.
/// </summary>
public class TownMapBoard : MonoBehaviour, IInteractable
{
	public bool CanBeInteractedWith()
	{
		return true;
	}

	public void DetermineAction(PlayerInteraction i)
	{
		if (i.btnPress == 0)
			i.completeAction += LookAtMap;
	}

	void LookAtMap(PlayerInteraction i)
	{
		ManagerSingleton<UIManager>.I().GetPanel<UI_TownMap>().Init();
	}

	public string[] FetchHeaders()
	{
		return new string[] { };
	}
}
