/// <summary>
/// A hair colour the salon sells; colour is the index of the colour in the hair palette.
/// </summary>
public class ColourItem : CollectableItem
{
	public int colour;
}
