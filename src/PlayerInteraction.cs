using System;
using System.Text;
using UnityEngine;

/// <summary>
/// One use of an interactable (or of the held item) by one of the context buttons: the interactable fills in
/// what happens (the actions, animation, delay, energy cost, or a repeated tapping), and the player carries it
/// out.
/// </summary>
public class PlayerInteraction
{
	public enum StandRequirement
	{
		none,
		specifyDistance,
	}

	public delegate void InteractionDelegate(PlayerInteraction i);
	public delegate void TapDelegate(PlayerInteraction i, bool finalTap);

	public Interactable target;
	public InventoryCell hotbarItem;
	/// <summary>
	/// The context button pressed: 0 for Context1, 1 for Context2, 2 for Context3.
	/// </summary>
	public int btnPress;

	public InteractionDelegate completeAction;
	public TapDelegate tapAction;
	public string animationTag;
	public float energyCost;
	public float delay;
	public bool repeatAction;
	public bool interactionComplete;
	public bool holdWasCancelled;

	public PlayerInteraction(Interactable target, InventoryCell hotbarItem, int btnPress)
	{
		this.target = target;
		this.hotbarItem = hotbarItem;
		this.btnPress = btnPress;
	}

	/// <summary>
	/// Asks the target (or, with no target, the held item) what this button does.
	/// </summary>
	public void DetermineAction()
	{
		completeAction = null;
		tapAction = null;
		animationTag = null;
		energyCost = 0f;
		delay = 0f;
		repeatAction = false;
		if (target != null)
		{
			if (target.CanBeInteractedWith())
				(target.interactor as IInteractable).DetermineAction(this);
		}
		else if (hotbarItem != null && !hotbarItem.IsEmpty())
		{
			hotbarItem.template.DetermineAction(this);
		}
	}

	public bool HasAction()
	{
		return completeAction != null || tapAction != null;
	}

	public void SetDelay(float seconds)
	{
		delay = seconds;
	}

	public IRepeatActionHelper GetRepeatActionHelper()
	{
		return target == null ? null : target.interactor as IRepeatActionHelper;
	}

	/// <summary>
	/// One tap of a repeat action; the tap that reaches the requirement completes it.
	/// </summary>
	public void Tap()
	{
		IRepeatActionHelper rep = GetRepeatActionHelper();
		bool finalTap = true;
		if (rep != null)
		{
			rep.timesTapped++;
			rep.lastTap = Time.time;
			finalTap = rep.timesTapped >= rep.tapRequirement;
		}
		if (tapAction != null)
			tapAction(this, finalTap);
		if (finalTap)
			Complete();
	}

	/// <summary>
	/// Spends the energy and runs the actions.
	/// </summary>
	public void Complete()
	{
		if (interactionComplete || holdWasCancelled)
			return;
		interactionComplete = true;
		if (energyCost > 0f && SystemToggle.Get().energyDeplete)
			ManagerSingleton<InventoryManager>.I().SetEnergyByDelta(-energyCost);
		if (completeAction != null)
			completeAction(this);
		// What the target offers may have changed: the prompts are worked out again.
		UI_TooltipHUD.interactableChangedRecently = true;
	}

	public void Cancel()
	{
		if (!interactionComplete)
			holdWasCancelled = true;
	}

	/// <summary>
	/// Shows the progress of the taps of a repeat action.
	/// </summary>
	public void SetMeterValues(UI_LinearMeter meter)
	{
		IRepeatActionHelper rep = GetRepeatActionHelper();
		if (rep == null)
		{
			meter.SetValues(interactionComplete ? 1 : 0, 1);
			return;
		}
		meter.SetValues(rep.timesTapped_lerp, Mathf.Max(1, rep.tapRequirement));
	}

	/// <summary>
	/// The name of what the button does, from its first action (LookAtSign: "Look at sign"), through the
	/// localised texts under "Actions/"; "null" when it does nothing.
	/// </summary>
	public string GetActionString()
	{
		Delegate d = completeAction != null ? (Delegate)completeAction : tapAction;
		if (d == null)
			return "null";
		string method = d.GetInvocationList()[0].Method.Name;
		return TextObject.Create("Actions/" + method, Words(method)).ToString();
	}

	public string GetEnergyString()
	{
		return NumberLibrary.PrettyFloat(energyCost, true);
	}

	static string Words(string method)
	{
		StringBuilder sb = new StringBuilder();
		foreach (char c in method.Replace("_", " "))
		{
			if (char.IsUpper(c) && sb.Length > 0 && sb[sb.Length - 1] != ' ')
				sb.Append(' ');
			sb.Append(sb.Length == 0 ? char.ToUpperInvariant(c) : char.ToLowerInvariant(c));
		}
		return sb.ToString().Trim();
	}
}
