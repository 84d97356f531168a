/*
 * A context menu panel built from parallel lists of actions, labels and optional enabled flags.
 * Init fills a ListBehaviourHandler with one row per label plus a trailing cancel row, and hooks
 * WriteButton and ChooseMenuItem as its render and submit callbacks. Choosing an enabled row runs
 * its action and closes the menu. The cancel row or the cancel input only closes it. The static
 * instance lets other code close an open menu.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rewired;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UI_ContextMenu : UI_Panel, IRecordInstance
{
    public static UI_ContextMenu instance = null;
    List<System.Action> menuActions = null;
    string[] menuLabels = null;
    bool[] menuActionsEnabled = null;

    public ListBehaviourHandler lbh;
	public ContainedText titleText;
	public Sprite positiveButton;
	public Sprite negativeButton;

    public void RecordInstance()
    {
        instance = this;
    }

    public void SetTitle(string title)
	{
		titleText.SetText(title);
	}

	static internal TextObject removeBtn;
	static internal TextObject swapBtn;
	static internal TextObject downloadBtn;
	static internal TextObject photoHeader;

	static internal TextObject useBtn;
	static internal TextObject eatBtn;
	static internal TextObject assembleBtn;
	static internal TextObject deleteBtn;
	static internal TextObject dropBtn;

	/// <summary>
	/// Each TextObject is created from a key and English default text. These static fields must be
	/// filled before the buttons are used.
	/// </summary>
	static public void LocalizeStrings()
	{
		removeBtn = TextObject.Create("UI_ContextMenu/removeBtn", "Remove", "");
		swapBtn = TextObject.Create("UI_ContextMenu/swapBtn", "Swap", "");
		downloadBtn = TextObject.Create("UI_ContextMenu/downloadBtn", "Download to desktop", "");
		photoHeader = TextObject.Create("UI_ContextMenu/photoHeader", "Photo", "");
		useBtn = TextObject.Create("UI_ContextMenu/useBtn", "use", "");
		eatBtn = TextObject.Create("UI_ContextMenu/eatBtn", "consume", "");
		assembleBtn = TextObject.Create("UI_ContextMenu/assembleBtn", "assemble", "");
		deleteBtn = TextObject.Create("UI_ContextMenu/deleteBtn", "delete", "");
		dropBtn = TextObject.Create("UI_ContextMenu/dropBtn", "drop", "");
	}

	public void Init(List<System.Action> actions, string[] labels, bool[] enabled = null)
	{
		menuActionsEnabled = enabled;
		// With no flags given, every label starts enabled, and the array is sized to the labels.
		if (enabled == null)
		{
			menuActionsEnabled = new bool[labels.Length];
			for (int i = 0; i < menuActionsEnabled.Length; i++)
			{
				menuActionsEnabled[i] = true;
			}
		}

		menuActions = actions;
		menuLabels = labels;
		lbh.renderDelegate += WriteButton;
		lbh.submitDelegate += ChooseMenuItem;

		// Index labels.Length is the cancel row, which both WriteButton and ChooseMenuItem treat
		// specially.
		lbh.FillList(labels.Length+1); //one extra for cancel button
		lbh.TryToSelectIndex_FallBacktoClosest(0);

		UI_FloatingItemDescriber.CloseIfInstanced();
	}

	public void WriteButton(int index, Transform root)
	{
		var ajuice = root.GetComponentInChildren<AltButtonJuice2>();
		var isCancelBtn = index == menuLabels.Length;

		ajuice.GetComponent<Image>().sprite = (isCancelBtn ? negativeButton : positiveButton);

		if (isCancelBtn)
		{
			root.GetComponentInChildren<TMPro.TMP_Text>().text = "cancel";
		}
		else
		{
			// Disabled entries still show their label but are marked disabled so that
			// ChooseMenuItem ignores them.
			if (!menuActionsEnabled[index])
			{
				ajuice.Disable(true);
			}

			root.GetComponentInChildren<TMPro.TMP_Text>().text = menuLabels[index];
		}
	}

	public void ChooseMenuItem(int index, Transform root)
	{
		if (root.GetComponentInChildren<AltButtonJuice2>().IsDisabled())
		{
			return;
		}

		// This treats the row after the last action as cancel, so actions and labels are expected
		// to have the same length.
		if (index == menuActions.Count)
		{
			BeginClose();
		}
		else
		{
			// A null action is allowed. The menu just closes without running anything.
			menuActions[index]?.Invoke();
			BeginClose();
		}
	}

    public void Update()
    {
        InputController controller;
        Rewired.Player player;
        InputController.GetInputObjects(out controller, out player);

        if (controller.CancelBtn(player))
        {
            BeginClose();
        }
    }

    public static void CloseIfInstanced()
    {
        // The closing check stops a second BeginClose on a menu that is already closing.
        if (instance != null && !instance.closing)
        {
            instance.BeginClose();
        }
    }
}
