using System.Collections;
using UnityEngine;

/// <summary>
/// The 3D printer: it opens the print menu (UI_Printer), and prints the trinket or ooblet figurine chosen there
/// out of nurnies, which it then spits out.
/// </summary>
public class ThreeDeePrinter : MonoBehaviour, IInteractable
{
	/// <summary>
	/// Nurnies a print takes, as the print menu asks.
	/// </summary>
	public const int trinketCost = 100;
	public const int figurineCost = 5;

	public Transform pickupHook;
	public CameraSetting camSetting;
	public float printTime = 3f;

	bool printing;

	public bool CanBeInteractedWith()
	{
		return !printing;
	}

	public string[] FetchHeaders()
	{
		return new string[] { };
	}

	public void DetermineAction(PlayerInteraction i)
	{
		if (i.btnPress == 0)
		{
			i.completeAction += UsePrinter;
		}
	}

	void UsePrinter(PlayerInteraction i)
	{
		ServiceSingleton<GameManager>.I().TransitionState(GameManager.GameState.cutscene_noFrame);
		if (camSetting != null)
		{
			CameraLerp.instance.ChangeTarget(transform, false);
			CameraLerp.instance.SwitchState(camSetting);
			CameraLerp.instance.InstantSnapToState();
		}
		ManagerSingleton<UIManager>.I().GetPanel<UI_Printer>().Init();
	}

	public void BeginPrint(CollectableItem item)
	{
		Print(item, trinketCost);
	}

	public void BeginPrint(OobletSpecies species, OobletSpeciesData.SpeciesVariation.Rarity rarity)
	{
		Print(FigurineLibrary.Get().GetFig(species, rarity), figurineCost);
	}

	/// <summary>
	/// Takes the nurnies and closes the menu; the print comes out after printTime.
	/// </summary>
	void Print(CollectableItem item, int cost)
	{
		if (item == null || printing)
		{
			return;
		}
		InventoryManager.PlayerInv().ConsumeThis(ItemLibrary.Get().nurny, cost);
		UI_Printer.CloseIfInstanced();
		StartCoroutine(Printing(item));
	}

	IEnumerator Printing(CollectableItem item)
	{
		printing = true;
		HelperMonkey.I().PopThis(transform);
		yield return new WaitForSeconds(printTime);
		PickupSpawner.useSpitCurve = true;
		PickupSpawner.I().ItemExplosion_New(item, 1, pickupHook != null ? pickupHook.position : transform.position);
		PickupSpawner.useSpitCurve = false;
		printing = false;
		ServiceSingleton<GameManager>.I().GoToNormalState();
		CameraLerp.InstantDefault();
	}
}
