/*
 * Runs the flow for drinking a potion on one of the player's following ooblets: pick an ooblet
 * from a list, confirm, then play a short camera cutscene. UsePotion_S creates or reuses a single
 * host component and opens the ooblet list. Choosing an ooblet checks size limits and opens a
 * confirmation dialog, which calls ConfirmPotion. ConfirmPotion changes embiggened_state, consumes
 * the item and starts the cutscene coroutines. The steps pass the potion and the chosen ooblet
 * through static fields, so each step relies on the one before having set them.
 */
using System;
using System.Collections;
using UnityEngine;

public class PotionHelper : MonoBehaviour
{
	/// <summary>
	/// Builds a GameObject with this component on first call and keeps it in the static instance,
	/// so the later coroutines have a MonoBehaviour to run on.
	/// </summary>
	public static void UsePotion_S(InventoryCell potion)
	{
		if (PotionHelper.instance == null)
		{
			PotionHelper.instance = new GameObject("PotionHelper").AddComponent<PotionHelper>();
		}
		PotionHelper.instance.UsePotion(potion);
	}

	/// <summary>
	/// Builds the UI texts under the "UI_Misc" table; every other step calls ToString on these
	/// fields, so this must run first.
	/// </summary>
	public static void LocalizeStrings()
	{
		PotionHelper.noOobletsError = TextObject.QuickObj("You don't have any ooblets following you to use this on!", "UI_Misc", 20, "");
		PotionHelper.usePotionHeader = TextObject.QuickObj("use potion", "UI_Misc", 20, "");
		PotionHelper.oobletCantEmbiggen = TextObject.QuickObj("Ooblet can't be any bigger!", "UI_Misc", 20, "");
		PotionHelper.oobletCantEnsmallen = TextObject.QuickObj("Ooblet can't be any smaller!", "UI_Misc", 20, "");
		PotionHelper.areYouSure = TextObject.QuickObj("Are you sure you want to use {0} on {1}?", "UI_Misc", 20, "");
	}

	/// <summary>
	/// With no following ooblets, shows an error and leaves potionBeingUsed untouched; otherwise
	/// records the potion for the list callbacks.
	/// </summary>
	private void UsePotion(InventoryCell potion)
	{
		if (!ManagerSingleton<OobletManager>.I().PlayerHasFollowBabies(false))
		{
			ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>(null, 0).Init(PotionHelper.noOobletsError.ToString(), -1, false, true, true);
			return;
		}
		PotionHelper.potionBeingUsed = potion;
		ManagerSingleton<UIManager>.I().GetPanel<UI_GenericOobletList>(null, 0).Init(PotionHelper.usePotionHeader.ToString(), new Action<OobletStats>(this.UsePotionOnOoblet), new Action<OobletStats>(this.CancelUsePotionOnOoblet), true, false);
		UI_GenericOobletList.instance.ModalLayerMoveForward(2000);
	}

	/// <summary>
	/// Pauses the chosen ooblet's following for the cutscene and puts back its earlier doFollow
	/// value afterwards, then reopens the last Grumboire panel.
	/// </summary>
	private IEnumerator UsePotion_Routine()
	{
		UI_Inventory.instance.CloseGrumboire();
		FollowBaby fb = PotionHelper.oobletChosen.GetOobOfType<FollowBaby>();
		bool origFollowState = false;
		if (fb != null)
		{
			origFollowState = fb.doFollow;
			fb.doFollow = false;
		}
		yield return base.StartCoroutine(this.ApplyPotionRoutine(PotionHelper.oobletChosen.OC()));
		if (fb != null)
		{
			fb.doFollow = origFollowState;
		}
		ManagerSingleton<UIManager>.I().GetPanel<UI_GrumboireModal>(null, 0).OpenLast();
		yield return null;
		yield break;
	}

	/// <summary>
	/// Saves the camera's setting and target first so the last lines can restore them once the game
	/// returns to the normal state.
	/// </summary>
	private IEnumerator ApplyPotionRoutine(OobletController oc)
	{
		CameraSetting oldSetting = CameraLerp.instance.cameraSetting;
		Transform oldTarget = CameraLerp.instance.cameraTarget;
		ServiceSingleton<GameManager>.I().TransitionState(GameManager.GameState.cutscene, 0f);
		ManagerSingleton<OobletManager>.I().GetPettingHooks(oc);
		// In the player house the petting spot is turned 180 degrees, and the camera state chosen
		// for that scene replaces the one set just before.
		if (ServiceSingleton<GameManager>.I().currentScene == SceneTag.playerHouse)
		{
			ManagerSingleton<OobletManager>.I().PettingHelper_Oob().localEulerAngles += new Vector3(0f, 180f, 0f);
		}
		oc.NavAgent().isStopped = true;
		oc.NavAgent().velocity = Vector3.zero;
		oc.GoHere(ManagerSingleton<OobletManager>.I().PettingHelper_Oob(), false);
		CameraLerp.instance.ChangeTarget(oc.transform, false);
		CameraLerp.instance.SwitchState("cutsceneZommedInCam4");
		if (ServiceSingleton<GameManager>.I().currentScene == SceneTag.playerHouse)
		{
			CameraLerp.instance.SwitchState("cutsceneZommedInCam6");
		}
		CameraLerp.instance.InstantSnapToState();
		OobletManager.Timeout tm = new OobletManager.Timeout();
		// Waits for the ooblet to reach the spot, but gives up after 6 seconds so the cutscene
		// can't stall.
		while (!oc.ReachedTarget() && !tm.TimedOut(6f))
		{
			yield return null;
		}
		yield return new WaitForSeconds(1.5f);
		oc.AnimateFaceAndThenRevert(oc.stats.oobletType.happyFace, 2f);
		oc.PotionEffect();
		// embiggened_state has already been changed in ConfirmPotion, so the rescale here sees the
		// new value.
		PotionHelper.oobletChosen.OC().ScaleToAppropriateSize(1f, 1f);
		yield return new WaitForSeconds(2.5f);
		ServiceSingleton<GameManager>.I().TransitionState(GameManager.GameState.normal, 0f);
		CameraLerp.instance.SwitchState(oldSetting);
		CameraLerp.instance.ChangeTarget(oldTarget, false);
		yield break;
	}

	private void CancelUsePotionOnOoblet(OobletStats ooblet)
	{
	}

	/// <summary>
	/// Keeps embiggened_state within -3..3: at 3 the raising potion is refused, at -3 the lowering
	/// one; other potions pass either check.
	/// </summary>
	private void UsePotionOnOoblet(OobletStats ooblet)
	{
		if (ooblet.embiggened_state >= 3 && PotionHelper.potionBeingUsed.template.referenceUUID == "d847688daf98b874eba0986319b51383")
		{
			ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>(null, 0).Init(PotionHelper.oobletCantEmbiggen.ToString(), -1, false, true, true);
			return;
		}
		if (ooblet.embiggened_state <= -3 && PotionHelper.potionBeingUsed.template.referenceUUID == "a2d27dc1461e2164aba09e54bcd09cb4")
		{
			ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>(null, 0).Init(PotionHelper.oobletCantEnsmallen.ToString(), -1, false, true, true);
			return;
		}
		PotionHelper.oobletChosen = ooblet;
		string confirmThis = PotionHelper.areYouSure.ToString(new string[]
		{
			GraphicsLibrary.Highlight(PotionHelper.potionBeingUsed.template.DisplayName(false)),
			PotionHelper.oobletChosen.NickName
		});
		ManagerSingleton<UIManager>.I().GetPanel<UI_ConfirmationDialog>(null, 1).Init(confirmThis, 0f, false);
		UI_ConfirmationDialog.instance.action += new UI_ConfirmationDialog.DoThis(this.ConfirmPotion);
	}

	/// <summary>
	/// Example: state 2 with the raising template becomes 3, and a later attempt with that potion
	/// is then blocked in UsePotionOnOoblet.
	/// </summary>
	private void ConfirmPotion()
	{
		if (PotionHelper.potionBeingUsed.template.referenceUUID == "a2d27dc1461e2164aba09e54bcd09cb4")
		{
			PotionHelper.oobletChosen.embiggened_state--;
		}
		if (PotionHelper.potionBeingUsed.template.referenceUUID == "d847688daf98b874eba0986319b51383")
		{
			PotionHelper.oobletChosen.embiggened_state++;
		}
		PotionHelper.potionBeingUsed.ConsumeOne();
		UI_GenericOobletList.instance.BeginClose();
		base.StartCoroutine(this.UsePotion_Routine());
	}

	/// <summary>
	/// Set in UsePotion and read by each later step.
	/// </summary>
	private static InventoryCell potionBeingUsed;

	/// <summary>
	/// Set in UsePotionOnOoblet only after both size checks pass.
	/// </summary>
	private static OobletStats oobletChosen;

	private static PotionHelper instance;

	private static TextObject noOobletsError;

	private static TextObject usePotionHeader;

	private static TextObject oobletCantEmbiggen;

	private static TextObject oobletCantEnsmallen;

	private static TextObject areYouSure;
}
