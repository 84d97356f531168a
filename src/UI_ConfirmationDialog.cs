/*
 * A yes/no prompt reached through the static instance that RecordInstance sets. Init writes the
 * message to whichever text component is assigned, offsets the box vertically and clears action,
 * so confirm handlers must be subscribed after Init. Each button method runs its handler and then
 * calls BeginClose.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UI_ConfirmationDialog : UI_Panel, IRecordInstance
{
	public static UI_ConfirmationDialog instance;
	public TMP_Text text;
	public ContainedText text2;
	public RectTransform box;

	public delegate void DoThis();

	public event DoThis action;
	public event DoThis holdAction;
	public event DoThis cancelAction;
	public event DoThis altCancelAction;
	bool yesIsHoldOnly;

	public void RecordInstance()
	{
		instance = this;
	}

	public static bool ClosedOrClosing()
	{
		if (instance == null)
		{
			return true;
		}
		if (instance.closing)
		{
			return true;
		}
		return false;
	}

	public void Init(string t, float yPos = 0, bool yesHoldOnly = false)
	{
		Debug.Log("whered this come from");
		yesIsHoldOnly = yesHoldOnly;

		action = null;
		if (text == null)
		{
			text2.SetText(t);
		}
		else
		{
			text.text = t;
		}
		
		box.anchoredPosition = new Vector2(0, yPos);
	}

	public void Yes()
	{
		// In hold-only mode a plain press is ignored, and only HoldYes confirms.
		if (!yesIsHoldOnly)
		{
			action.Invoke();
			BeginClose();
		}
	}

	/// <summary>
	/// Uses holdAction when one is subscribed, otherwise action.
	/// </summary>
	public void HoldYes()
	{
		(holdAction ?? action).Invoke();
		BeginClose();
	}

	public void No()
	{
		AltButtonJuice2 noBtn = NoBtn();

		// A disabled cancel button also swallows the cancel input, because Update routes that
		// input here.
		if (noBtn.IsDisabled())
		{
			return;
		}

		if (cancelAction != null)
		{
			cancelAction.Invoke();
		}
		BeginClose();
	}

	public void AltNo()
	{        
		if (altCancelAction != null)
		{
			altCancelAction.Invoke();
		}
		BeginClose();
	}

	public void DisableCancelBtn()
	{
		NoBtn().Disable();
	}
	
	AltButtonJuice2 NoBtn()
	{
		// Finds the cancel button by its child object name "nuh" and returns null if no child has
		// that name.
		AltButtonJuice2[] btns = GetComponentsInChildren<AltButtonJuice2>();

		for (int i = 0; i < btns.Length; i++)
		{
			if (btns[i].gameObject.name == "nuh")
			{
				return btns[i];
			}
		}

		return null;
	}

	public void Update()
	{
		if (closing)
		{
			return;
		}

		InputController.GetInputObjects(out InputController ic, out Rewired.Player rw);

		if (ic.CancelBtn(rw))
		{
			No();
		}
	}
}
