using Xunit;

public class UI_NewOnScreenKeyboardTests : G5Test
{
	string named, cancelled;

	UI_NewOnScreenKeyboard Keyboard(DeveloperSettings.ControlScheme scheme, string initial = "", bool allowClose = true)
	{
		Scheme(scheme);
		View<UI_NewOnScreenKeyboard>("keys/a/rune:T", r => (r.GetComponent<UI_NewOnScreenKeyboard>().controllerGrps, r.Find("keys/a/rune").GetComponent<TMPro.TMP_Text>().text) = (new[] { r.Find("keys").gameObject }, "a"));
		UI_NewOnScreenKeyboard.LocalizeStrings();
		return Open<UI_NewOnScreenKeyboard>(k => { k.Init(initial, allowClose); k.action += s => named = s; k.cancel += s => cancelled = s; });
	}

	[Fact]
	public void PadKeys_TypeName_CancelIfAllowed()
	{
		var kb = Keyboard(DeveloperSettings.ControlScheme.controller, "", false);
		Press("Cancel");
		Assert.True(cancelled == null && !kb.closing && !kb.keyboardGrp.activeSelf && Txt(kb, "keys/a/rune") == "A");
		kb.Init("", true);
		foreach (string k in new[] { "b", "o", "space", "b", "backspace", "o" }) kb.PressKey_A(k);
		Assert.Equal(("Bo o", "a"), (kb.outputText.text.TrimEnd('_'), Txt(kb, "keys/a/rune")));
		kb.Done();
		Assert.Equal(("Bo o", true), (named, kb.closing));
		kb = Keyboard(DeveloperSettings.ControlScheme.controller);
		Press("Cancel");
		Assert.True(cancelled == "" && (kb == null || kb.closing));
	}

	[Fact]
	public void Done_TakesTheFilteredField_RefusesShortNames()
	{
		var kb = Keyboard(DeveloperSettings.ControlScheme.keyboardAndMouse, "a");
		kb.Done();
		Assert.Equal("Too short!", ErrorTip());
		kb.inputField.text = "Bé!1 x-?";
		Frames(1);
		kb.Done();
		Assert.Equal(("B! x-?", "B! x-?"), (kb.inputField.text, named));
	}
}
