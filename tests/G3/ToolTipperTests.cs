using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using Scheme = DeveloperSettings.ControlScheme;

public class ToolTipperTests : G3Test
{
	[Fact]
	public void PromptsShowWhileSelected()
	{
		View<UI_Tooltipper>(v => (v.box, v.promptTexts) = (C<RectTransform>("box", v.transform), Enumerable.Range(0, 7).Select(i => C<TMP_Text>("p" + i + "/t", v.transform)).ToArray()));
		var tt = new GameObject("cell").AddComponent<ToolTipper>();
		(tt.btn1, tt.btn2, tt.click0) = ("info", "split", "move");
		EventSystem.current.SetSelectedGameObject(tt.gameObject);
		Frames(2);
		Assert.Equal(new[] { "", "info", "split", "", "move", "", "" }, UI_Tooltipper.instance.promptTexts.Select(t => t.transform.parent.gameObject.activeSelf ? t.text : ""));
	}

	[Fact]
	public void Label_OnMouseSlotOnlyForKeyboardAndMouse()
	{
		var tt = new GameObject("cell").AddComponent<ToolTipper>();
		MetaManager.I().SetControlSchemeTo(Scheme.keyboardAndMouse);
		Call(tt, "SetBtn0OrMouseClick0", "load");
		Assert.Equal(("", "load"), (tt.btn0, tt.click0));
		MetaManager.I().SetControlSchemeTo(Scheme.controller);
		Call(tt, "SetBtn0OrMouseClick0", "load");
		Call(tt, "SetBtn1OrMouseClick1", "delete");
		Assert.Equal(("load", "", "delete", ""), (tt.btn0, tt.click0, tt.btn1, tt.click1));
	}
}
