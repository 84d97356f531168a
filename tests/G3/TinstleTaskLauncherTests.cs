using UnityEngine;
using Xunit;

public class TinstleTaskLauncherTests : G3Test
{
	[Fact]
	public void FirstButton_OpensTaskList()
	{
		TasksView();
		Player player = PlayerAt(Vector3.zero);
		var board = new GameObject("board", typeof(TinstleTaskLauncher), typeof(Interactable)).GetComponent<Interactable>();
		board.transform.position = new Vector3(10, 0, 0);

		player.SetInteractionTarget(board, null, 1);
		Frames(2);
		Assert.True(UI_TinstleTasks_New.instance == null);
		player.SetInteractionTarget(board, null, 0);
		Frames(2);
		Assert.True(UI_TinstleTasks_New.instance != null);
		Near(Vector3.zero, player.transform.position);
	}
}
