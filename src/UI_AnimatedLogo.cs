using UnityEngine;

/// <summary>
/// The game's logo over a scene (the main menu, the boat's arrival), until play begins there.
/// </summary>
public class UI_AnimatedLogo : UI_Panel
{
	public RectTransform logo;

	/// <summary>
	/// Places the logo offset from the centre, at scale.
	/// </summary>
	public void OffsetPositionAndScale(Vector2 offset, float scale)
	{
		logo.anchoredPosition = offset;
		logo.localScale = Vector3.one * scale;
	}

	void Update()
	{
		GameManager game = ServiceSingleton<GameManager>.instance;
		if (!closing && game != null && game.gameRunning && game.InNormalState())
		{
			BeginClose();
		}
	}
}
