using UnityEngine;

/// <summary>
/// The game's logo over a scene (the main menu, the boat's arrival).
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
}
