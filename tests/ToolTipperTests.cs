using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using Scheme = DeveloperSettings.ControlScheme;

public class ToolTipperTests : UIReadyTest
{
	/// <summary>The program started again on the saved game, the load list opened under that scheme (on a pad that was used), its row selected.</summary>
	string[] Prompts(Scheme scheme)
	{
		EngineLoop.Reset();
		EngineLoop.StartPlayer();
		ToTheMenu(false);
		if (scheme == Scheme.controller) PickUpAPad();
		else MetaManager.I().SetControlSchemeTo(scheme);
		Click(MainMenuButtons + "load", 40);
		EventSystem.current.SetSelectedGameObject(UI_MultisaveLoadGame.instance.saves.items[0].transform.Find("btn").gameObject);
		Frames(2);
		string[] shown = UI_Tooltipper.instance.promptTexts.Select(t => t.transform.parent.gameObject.activeSelf ? t.text : "").ToArray();
		EventSystem.current.SetSelectedGameObject(null);
		Frames(2);
		Assert.True(UI_Tooltipper.instance == null);
		return shown;
	}

	[Fact]
	public void ASaveInTheLoadList_PromptsLoadAndDelete_OnTheMouseOrThePadButtons()
	{
		InPlay("Bo");
		Frames(65, 1f);
		Assert.Equal(new[] { "", "", "", "", "load", "delete", "" }, Prompts(Scheme.keyboardAndMouse));
		Assert.Equal(new[] { "load", "delete", "", "", "", "", "" }, Prompts(Scheme.controller));
	}
}
