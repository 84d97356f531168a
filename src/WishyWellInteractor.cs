using UnityEngine;

/// <summary>
/// The wishy well: zowies are spent on wishes there, once the player has ever had one.
/// </summary>
public class WishyWellInteractor : MonoBehaviour, IInteractable
{
	public static bool WishiesAvailable()
	{
		return ManagerSingleton<InventoryManager>.I().sparklePoints != null;
	}

	public bool CanBeInteractedWith()
	{
		return WishiesAvailable();
	}

	public void DetermineAction(PlayerInteraction i)
	{
		if (i.btnPress == 0)
		{
			i.completeAction += Wish;
		}
	}

	void Wish(PlayerInteraction i)
	{
		ManagerSingleton<UIManager>.I().GetPanel<UI_SparkleSpend>().Init();
	}

	public string[] FetchHeaders()
	{
		return new string[] { };
	}
}
