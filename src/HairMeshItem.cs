/// <summary>
/// A hairdo or a facial hair style the salon sells; which of the two it is is its display type.
/// </summary>
public class HairMeshItem : CollectableItem
{
}
