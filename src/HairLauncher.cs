using System.Collections;
using UnityEngine;

/// <summary>
/// A salon chair: it opens the hairdo, face fuzz or hair colour panel, and when the panel is gone the player
/// shows off a kept new look.
/// </summary>
public class HairLauncher : MonoBehaviour, IInteractable
{
	public enum Launches
	{
		hair,
		facialHair,
		colour
	}

	public Launches launches;
	public string showOffAnimation = "yay";

	/// <summary>
	/// Set by the hair panels: true when the player keeps (or pays for) the look, false when they cancel.
	/// </summary>
	public static bool didChangeHair;

	public bool CanBeInteractedWith()
	{
		return true;
	}

	public string[] FetchHeaders()
	{
		return new string[] { };
	}

	public void DetermineAction(PlayerInteraction i)
	{
		if (i.btnPress == 0)
		{
			i.completeAction += GetAHairdo;
		}
	}

	/// <summary>
	/// A new hairdo is not cut under a hat: the player is told to take it off first.
	/// </summary>
	void GetAHairdo(PlayerInteraction i)
	{
		if (launches == Launches.hair && ManagerSingleton<InventoryManager>.I().wornItems.Exists(w => w.wearableProperties.wearableType == WearableType.hat))
		{
			ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>().Init(UI_HairChooser_New.takeOffHat.ToString());
			return;
		}
		StartCoroutine(Launch());
	}

	IEnumerator Launch()
	{
		didChangeHair = false;
		UI_Panel panel;
		switch (launches)
		{
			case Launches.colour:
				UI_HairColourChooser colours = ManagerSingleton<UIManager>.I().GetPanel<UI_HairColourChooser>();
				colours.Init();
				panel = colours;
				break;
			default:
				UI_HairChooser_New hairs = ManagerSingleton<UIManager>.I().GetPanel<UI_HairChooser_New>();
				hairs.Init(launches == Launches.facialHair);
				panel = hairs;
				break;
		}
		// A closed panel is destroyed, and then compares equal to null.
		while (panel != null)
		{
			yield return null;
		}
		PlayerAnimator pa = Player.HasInstance ? Player.instance.PA() : null;
		if (didChangeHair && pa != null)
		{
			pa.PlayClip(showOffAnimation, 0.2f);
		}
	}
}
