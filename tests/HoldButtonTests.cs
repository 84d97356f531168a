/*
 * Holds the yes button of a confirmation dialog. The fill grows with the time held and resets on
 * release, and only a full hold runs the action, which here deletes a save folder. A Cancel while
 * yes is selected closes the dialog without running the action.
 */
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class HoldButtonTests : ScenePathTest
{
	[Fact]
	public void HoldingTheDialogsYes_FillsThenConfirmsTheDelete_ALetGoStartsOver()
	{
		InPlay("Bo");
		Frames(65, 1f);
		EngineLoop.Reset();
		EngineLoop.StartPlayer();
		ToTheMenu(false);
		// The test takes the first save folder on disk to be the first save in the load list.
		string folder = Directory.GetDirectories(Path.Combine(dataDir, "SaveData"))[0];
		Click(MainMenuButtons + "load", 40);
		// A right click on a save entry asks whether to delete it.
		var right = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Right };
		ExecuteEvents.Execute(Opened<UI_MultisaveLoadGame>().saves.items[0].transform.Find("btn").gameObject, right, ExecuteEvents.pointerClickHandler);
		Frames(2, 0.05f);
		var yes = GameObject.Find("UIManager/UI/UI_ConfirmationDialog/box/yuh").GetComponent<HoldButton>();
		EventSystem.current.SetSelectedGameObject(yes.gameObject);
		Rewired.Player pad = Rewired.ReInput.players.GetPlayer(0);
		pad.SetButton("Select", true);
		Frames(12, 0.05f);
		Assert.Equal(0.6f, yes.filledImage.fillAmount, 3);
		pad.SetButton("Select", false);
		Frames(1, 0.05f);
		pad.SetButton("Select", true);
		Frames(12, 0.05f);
		// After the release and a new press, 12 frames of 0.05 seconds give 0.6 again, not 1.2, so
		// the dialog stays open and the folder remains.
		Assert.Equal((0.6f, false, true), ((float)System.Math.Round(yes.filledImage.fillAmount, 3), UI_ConfirmationDialog.ClosedOrClosing(), Directory.Exists(folder)));
		Frames(40, 0.05f);
		Assert.False(Directory.Exists(folder));
	}

	[Fact]
	public void ConfirmOnTheYesOfADialogClosingOnCancel_RunsNotItsAction()
	{
		Playing();
		UIManager.I().GetPanel<UI_ConfirmationDialog>().Init("Till the crop?");
		int yes = 0;
		UI_ConfirmationDialog.instance.action += () => yes++;
		Frames(10, 0.05f);
		EventSystem.current.SetSelectedGameObject(GameObject.Find("UIManager/UI/UI_ConfirmationDialog/box/yuh"));
		Press("Cancel");
		Press("Select");
		Assert.Equal((0, true), (yes, UI_ConfirmationDialog.ClosedOrClosing()));
	}
}
