/*
 * Drives the arcade digging minigame frame by frame. Each test starts a game and takes the
 * player's ball, then checks two things: how the ball digs, steers and falls, and how its distance
 * from the kill plane sets the time scale and ends the game.
 */
using Minigames.ArcadeBittleBurrow;
using UnityEngine;
using Xunit;

public class ArcadeBittleBurrowPlayerTests : WorldAndArcadeTest
{
	static Transform Ball(ArcadeBittleBurrowManager m)
	{
		// One frame runs before StartGame, so the manager has already ticked once when the game
		// begins.
		Frames(1);
		m.StartGame();
		return ArcadeBittleBurrowPlayer.instance.transform;
	}

	[Fact]
	public void Ball_DigsSteersAndFallsAtTheGameSpeed_FasterAboveTheStopLine()
	{
		var heard = Heard();
		var body = Ball(Arcade()).GetComponent<Rigidbody>();
		P.SetAxis("Horizontal Movement", 1f);
		Frames(2);
		Assert.Contains("arcadeDig", heard);
		Assert.True(body.velocity.x > 0f && !body.useGravity);
		Assert.Equal(-4f, body.velocity.y, 3);
		// Moving the ball ten units below the camera changes its fall from -4 to -6 on the next
		// frame.
		body.transform.position = ArcadeBittleBurrowCamera.instance.transform.position + Vector3.down * 10f;
		Frames(1);
		Assert.Equal(-6f, body.velocity.y, 3);
	}

	[Fact]
	public void NearTheKillPlane_TimeSlows_BelowItRuns_AboveItTheGameIsOver()
	{
		ArcadeBittleBurrowManager m = Arcade();
		Transform ball = Ball(m), kill = ArcadeBittleBurrowKillPlane.instance.transform;
		ball.position = kill.position + Vector3.down * 4f;
		// At four units below the plane, twenty frames let the time scale ease down to about 0.33.
		// At ten units below, one frame restores it to 1.
		Frames(20);
		Assert.Equal(0.33f, Time.timeScale, 2);
		ball.position = kill.position + Vector3.down * 10f;
		Frames(1);
		Assert.Equal(1f, Time.timeScale);
		ball.position = kill.position + Vector3.down * 4f;
		Frames(3);
		// Three units above the plane ends the game in one frame. It restores the time scale,
		// destroys the ball and opens the game-over panel.
		ball.position = kill.position + Vector3.up * 3f;
		Frames(1);
		Assert.True(Time.timeScale == 1f && !m.IsPlaying && ArcadeBittleBurrowPlayer.instance == null);
		Assert.NotNull(Opened<UI_ArcadeBittleBurrow_GameOver>());
	}
}
