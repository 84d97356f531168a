using UnityEngine;

/// <summary>
/// The traffic cone before a closed area of the Wildlands (WildlandsController shows it while the area is closed):
/// looking at it tells which area lies beyond and at what level it opens.
/// </summary>
public class TrafficCone : MonoBehaviour, IInteractable
{
	/// <summary>
	/// The area: "spicy", "fishing" or "mine".
	/// </summary>
	public string area;

	public bool CanBeInteractedWith()
	{
		return true;
	}

	public void DetermineAction(PlayerInteraction i)
	{
		if (i.btnPress == 0)
			i.completeAction += LookAtCone;
	}

	void LookAtCone(PlayerInteraction i)
	{
		ManagerSingleton<UIManager>.I().GetPanel<UI_WildlandsInfo>().Init(area);
	}

	public string[] FetchHeaders()
	{
		return new string[] { };
	}
}
