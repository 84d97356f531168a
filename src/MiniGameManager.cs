using UnityEngine;

/// <summary>
/// Input shared by the minigames.
/// </summary>
public static class MiniGameManager
{
    /// <summary>
    /// The player's movement stick (or keys): x right, y up.
    /// </summary>
    public static Vector2 GetMiniGameMoveInput()
    {
        InputController.GetInputObjects(out InputController input, out Rewired.Player player);
        return new Vector2(input.HorizontalAxis(player), input.VerticalAxis(player));
    }
}
