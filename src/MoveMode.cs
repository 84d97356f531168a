/// <summary>
/// How the player moves while wearing a piece of clothing.
/// </summary>
public enum MoveMode
{
	normal
}
