/*
 * Builds a short name one character at a time from on-screen or button key presses, or, in
 * keyboard mode, reads it from a text input field instead. Key presses go through PressKey_A into
 * selectedKeys, and RenderOutput shows that list with an underscore cursor that the CursorTick
 * coroutine blinks. Init must run first: it loads the starting string, turns on automatic caps for
 * the first letter and starts the cursor. Done checks length, letters and profanity before it
 * raises action. A cancel that is allowed raises cancel with an empty string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SoldeNix;
using SoldeNix.PlatformServices;
using Rewired;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UI_NewOnScreenKeyboard : UI_Panel, IRecordInstance
{
	/// <summary>
	/// Raised by Done with the finished text once it passes every check.
	/// </summary>
	public event UI_NewOnScreenKeyboard.DoThis action;

	public event UI_NewOnScreenKeyboard.DoThis cancel;

	public void RecordInstance()
	{
		UI_NewOnScreenKeyboard.instance = this;
	}

	/// <summary>
	/// Closes the panel that last recorded itself, and does nothing if none has.
	/// </summary>
	public static void CloseIfInstanced()
	{
		if (UI_NewOnScreenKeyboard.instance != null)
		{
			UI_NewOnScreenKeyboard.instance.BeginClose();
		}
	}

	/// <summary>
	/// Must run before Done can report an error, since Done calls ToString on these two static
	/// texts.
	/// </summary>
	public static void LocalizeStrings()
	{
		UI_NewOnScreenKeyboard.invalidStrErr = TextObject.Create("UI_Misc/textField_notValid", "That's not a valid input!", "");
		UI_NewOnScreenKeyboard.profanityErr = TextObject.Create("UI_Misc/textField_profanity", "The word filter robot thinks that might not be a great name, could you try something else?", "");
	}

	/// <summary>
	/// Backspace, shift and space are handled by name. Any other key appends only its first
	/// character, cased by the current caps lock state.
	/// </summary>
	public void PressKey_A(string key)
	{
		string typed = (this.capsLock ? key.ToUpper() : key.ToLower());
		switch (key)
		{
		case "backspace":
			this.Backspace();
			return;
		case "shift":
			this.capsLockAuto = false;
			this.capsLock = !this.capsLock;
			this.RefreshKeys();
			return;
		case "space":
			if (this.TooLong())
			{
				ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>(null, 0).Init("Too long!", -1, false, true, true);
				return;
			}
			this.selectedKeys.Add(" "[0]);
			break;
		default:
			// The length check comes before the append, so a 16th character is refused and shows
			// an error tip.
			if (this.TooLong())
			{
				ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>(null, 0).Init("Too long!", -1, false, true, true);
				return;
			}
			this.selectedKeys.Add(typed[0]);
			break;
		}
		// Automatic caps turns itself off after one character, so a name started by Init gets a
		// capital first letter and lowercase after it. Pressing shift clears capsLockAuto and
		// keeps caps manual.
		if (this.capsLockAuto && this.capsLock)
		{
			this.capsLockAuto = false;
			this.capsLock = false;
		}
		this.RenderOutput();
		this.RefreshKeys();
	}

	private bool TooLong()
	{
		// With 15 characters stored, the next key is refused.
		return this.selectedKeys.Count >= 15;
	}

	private void Backspace()
	{
		if (this.selectedKeys.Count == 0)
		{
			return;
		}
		this.selectedKeys.RemoveAt(this.selectedKeys.Count - 1);
		this.RenderOutput();
	}

	/// <summary>
	/// Re-cases the label of each child TMP_Text whose GameObject is named "rune" so the keys match
	/// caps lock.
	/// </summary>
	private void RefreshKeys()
	{
		foreach (TMP_Text tmp_Text in base.GetComponentsInChildren<TMP_Text>())
		{
			if (tmp_Text.gameObject.name == "rune")
			{
				tmp_Text.text = (this.capsLock ? tmp_Text.text.ToUpper() : tmp_Text.text.ToLower());
			}
		}
	}

	/// <summary>
	/// initialString must not be null because ToCharArray is called on it.
	/// </summary>
	public void Init(string initialString, bool allowPlayerToClose)
	{
		this.allowClose = allowPlayerToClose;
		this.UpdateKeyboardMode();
		this.selectedKeys = HelperMonkey.ArrayToList<char>(initialString.ToCharArray());
		this.inputField.text = initialString;
		this.capsLockAuto = true;
		this.capsLock = true;
		this.RefreshKeys();
		this.RenderOutput();
		base.StartCoroutine(this.CursorTick());
	}

	/// <summary>
	/// Returns early while closing. The digital backspace, space and shift buttons are routed
	/// through PressKey_A, the same path as the on-screen keys.
	/// </summary>
	private void Update()
	{
		if (this.closing)
		{
			return;
		}
		// A change of control scheme since the last check switches between the keyboard and
		// controller layouts.
		if (this.prevScheme != MetaManager.I().ControlScheme())
		{
			this.UpdateKeyboardMode();
		}
		InputController inputController;
		Rewired.Player player;
		InputController.GetInputObjects(out inputController, out player);
		if (this.allowClose && inputController.CancelBtn(player))
		{
			this.BeginClose();
			if (this.cancel != null)
			{
				this.cancel("");
			}
		}
		if (inputController.DigitalBackspaceBtn(player))
		{
			this.PressKey_A("backspace");
		}
		if (inputController.DigitalSpaceBtn(player))
		{
			this.PressKey_A("space");
		}
		if (inputController.DigitalShiftBtn(player))
		{
			this.PressKey_A("shift");
		}
		if (this.keyboardMode)
		{
			// In keyboard mode, characters that are not allowed are stripped from the input field
			// every frame.
			this.CorrectString();
		}
	}

	public void UpdateKeyboardMode()
	{
		// Skipped while a confirmation dialog exists. prevScheme then stays stale, so Update keeps
		// retrying each frame until the dialog is gone.
		if (UI_ConfirmationDialog.instance != null)
		{
			return;
		}
		this.prevScheme = MetaManager.I().ControlScheme();
		// Any scheme above the first counts as keyboard mode. It shows keyboardGrp and hides every
		// controller group.
		this.keyboardMode = this.prevScheme > 0;
		this.keyboardGrp.SetActive(this.keyboardMode);
		for (int i = 0; i < this.controllerGrps.Length; i++)
		{
			this.controllerGrps[i].SetActive(!this.keyboardMode);
		}
	}

	/// <summary>
	/// Keeps only characters found in appropriateKeys_forkbm. For example, "Bob_1!" becomes "Bob!".
	/// </summary>
	private void CorrectString()
	{
		string text = this.inputField.text;
		char[] chars = text.ToCharArray();
		text = "";
		for (int i = 0; i < chars.Length; i++)
		{
			if (UI_NewOnScreenKeyboard.appropriateKeys_forkbm.Contains(chars[i].ToString()))
			{
				text += chars[i].ToString();
			}
		}
		this.inputField.text = text;
	}

	private IEnumerator CursorTick()
	{
		this.RenderOutput();
		while (true)
		{
			// Waits in real time, so the cursor keeps blinking even when the game's time scale is
			// zero.
			yield return new WaitForSecondsRealtime(0.5f);
			this.cursor = !this.cursor;
			this.RenderOutput();
		}
	}

	private void RenderOutput()
	{
		// Creates an empty list if none exists, so the output can render before Init has filled
		// it.
		if (this.selectedKeys == null)
		{
			this.selectedKeys = new List<char>();
		}
		this.outputText.text = new string(this.selectedKeys.ToArray()) + (this.cursor ? "_" : "");
	}

	/// <summary>
	/// Returns true if the text contains at least one letter, so "-- !" is rejected.
	/// </summary>
	private bool Valid(string text)
	{
		bool hasLetter = false;
		for (int i = 0; i < text.Length; i++)
		{
			if (char.IsLetter(text[i]))
			{
				hasLetter = true;
			}
		}
		return hasLetter;
	}

	public void Done()
	{
		this.CorrectString();
		// In keyboard mode the result comes from the input field. Otherwise it comes from the
		// typed keys.
		string text = (this.keyboardMode ? this.inputField.text : new string(this.selectedKeys.ToArray()));
		// Rejects one character or fewer. "A" fails here, and "Al" goes on to the next checks.
		if (text.Length <= 1)
		{
			ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>(null, 0).Init(TextObject.Create("UI_Misc/enteredStringIsTooShortError", "Too short!", "").ToString(), -1, false, true, true);
			return;
		}
		if (!this.Valid(text))
		{
			ManagerSingleton<UIManager>.I().GetPanel<UI_ErrorTip>(null, 0).Init(UI_NewOnScreenKeyboard.invalidStrErr.ToString(), -1, false, true, true);
			return;
		}
		if (this.ContainsProfanity(text))
		{
			UI_InfoDialog panel = ManagerSingleton<UIManager>.I().GetPanel<UI_InfoDialog>(null, 0);
			panel.ShowText(UI_NewOnScreenKeyboard.profanityErr.ToString(), true, 700f);
			// The raised sorting order and fixed Y position place the warning above the keyboard.
			panel.GetComponent<Canvas>().sortingOrder = 300;
			panel.Reposition(UI_NewOnScreenKeyboard._InfoPanelPositionY);
			// The flag stops a second subscription if Done is pressed again while the warning is
			// open. OnCloseProfanityWarning clears it and unsubscribes.
			if (!this.blockedByModals)
			{
				this.blockedByModals = true;
				UI_InfoDialog.instance.action += this.OnCloseProfanityWarning;
			}
			return;
		}
		if (this.action != null)
		{
			this.action(text);
		}
		// When closing is not allowed, the panel stays open after action fires.
		if (this.allowClose)
		{
			this.BeginClose();
		}
	}

	private void OnCloseProfanityWarning()
	{
		this.blockedByModals = false;
		UI_InfoDialog.instance.action -= this.OnCloseProfanityWarning;
	}

	/// <summary>
	/// Counts the text as profane if the service's cleaned version differs from the input. If no
	/// service is registered, it returns false.
	/// </summary>
	private bool ContainsProfanity(string output)
	{
		IProfanityService profanityService;
		ServiceLocator.TryGetService<IProfanityService>(out profanityService);
		if (profanityService != null)
		{
			string text;
			profanityService.CleanProfanity(UI_NewOnScreenKeyboard._region, output, out text);
			return text != output;
		}
		return false;
	}

	public static UI_NewOnScreenKeyboard instance;

	/// <summary>
	/// Characters typed so far in controller mode, and the source of the displayed output.
	/// </summary>
	private List<char> selectedKeys;

	private bool cursor;

	public GameObject[] controllerGrps;

	public GameObject keyboardGrp;

	private const int _InfoPanelPositionY = 260;

	private const Region _region = Region.USA;

	private static TextObject invalidStrErr;

	private static TextObject profanityErr;

	private bool capsLock = true;

	/// <summary>
	/// When true, caps lock turns off after the next typed character.
	/// </summary>
	private bool capsLockAuto = true;

	private bool allowClose;

	private bool keyboardMode;

	/// <summary>
	/// The last control scheme seen, compared against the current one each frame in Update.
	/// </summary>
	private DeveloperSettings.ControlScheme prevScheme;

	public TMP_InputField inputField;

	/// <summary>
	/// Allowed characters are ASCII letters, '?', '!', '-' and space.
	/// </summary>
	private const string appropriateKeys_forkbm = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ?!- ";

	public TMP_Text outputText;

	public delegate void DoThis(string passedQwerty);
}
