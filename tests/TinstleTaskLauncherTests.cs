/*
 * Using the task board with context button 1 opens nothing. Button 0 opens the task list, whose
 * rows name five tasks in order. The player is not moved toward the board.
 */
using UnityEngine;
using Xunit;

public class TinstleTaskLauncherTests : UIReadyTest
{
	[Fact]
	public void FirstButton_OpensTaskList()
	{
		Player player = PlayerAt(Vector3.zero);
		// The task board, as the town hall's scene holds it.
		var board = new GameObject("board", typeof(TinstleTaskLauncher), typeof(Interactable)).GetComponent<Interactable>();
		board.transform.position = new Vector3(10, 0, 0);

		// The last argument picks the context button; with 1 the task list panel stays closed.
		player.SetInteractionTarget(board, null, 1);
		Frames(2);
		Assert.True(UI_TinstleTasks_New.instance == null);
		player.SetInteractionTarget(board, null, 0);
		Frames(2);
		Assert.Equal(new[] { "Clean up the trash", "Fix up the house", "Build a scanner", "Build Badgetown's Oobnet tower", "Build the reconstitooter" }, System.Array.ConvertAll(UI_TinstleTasks_New.instance.lbh.uiList.items, i => i.transform.Find("btn/bg/taskName_container/text").GetComponent<TMPro.TMP_Text>().text));
		// The board stands ten units away, yet the player is still at the origin, so opening the
		// list doesn't walk the player over.
		Near(Vector3.zero, player.transform.position);
	}
}
