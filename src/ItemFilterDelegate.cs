/// <summary>
/// A test on an item, used to pick cells or items out of an inventory or a library.
/// </summary>
public delegate bool ItemFilterDelegate(CollectableItem itm);
