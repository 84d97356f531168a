/// <summary>
/// Kinds shared by the item classes.
/// </summary>
public static class Items
{
	/// <summary>
	/// The appliance a recipe is made on; a placeable that is no appliance has none.
	/// </summary>
	public enum RecipeGroup
	{
		none,
		hotplate,
		kettle
	}
}
