/// <summary>
/// An item an ooblet can wear, one of each type at a time.
/// </summary>
public class OobletAccessory : CollectableItem
{
	/// <summary>
	/// The accessory slots of an ooblet, in the order the accessory panel lists them.
	/// </summary>
	public enum AccessoryType
	{
		wand,
		shoes
	}

	public AccessoryType type;
}
