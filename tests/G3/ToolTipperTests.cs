using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using Scheme = DeveloperSettings.ControlScheme;

public class ToolTipperTests : G3Test
{
	[Fact]
	public void PromptsShowWhileSelected()
	{
		var tt = new GameObject("cell").AddComponent<ToolTipper>();
		(tt.btn1, tt.btn2, tt.click0) = ("info", "split", "move");
		EventSystem.current.SetSelectedGameObject(tt.gameObject);
		Frames(2);
		Assert.Equal(new[] { "", "info", "split", "", "move", "", "" }, UI_Tooltipper.instance.promptTexts.Select(t => t.transform.parent.gameObject.activeSelf ? t.text : ""));
		EventSystem.current.SetSelectedGameObject(null);
		Frames(2);
		Assert.True(UI_Tooltipper.instance == null);
	}

	// As the container's cells call it (internal).
	static void Set(ToolTipper tt, string method, string label) { typeof(ToolTipper).GetMethod(method, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(tt, new object[] { label }); }

	[Fact]
	public void Label_OnMouseSlotOnlyForKeyboardAndMouse()
	{
		var tt = new GameObject("cell").AddComponent<ToolTipper>();
		MetaManager.I().SetControlSchemeTo(Scheme.keyboardAndMouse);
		Set(tt, "SetBtn0OrMouseClick0", "load");
		Assert.Equal(("", "load"), (tt.btn0, tt.click0));
		MetaManager.I().SetControlSchemeTo(Scheme.controller);
		Set(tt, "SetBtn0OrMouseClick0", "load");
		Set(tt, "SetBtn1OrMouseClick1", "delete");
		Assert.Equal(("load", "", "delete", ""), (tt.btn0, tt.click0, tt.btn1, tt.click1));
	}
}
