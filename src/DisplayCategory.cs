/// <summary>
/// A tab of an online shop: its name and which items it shows (all, or one clothing, furniture or
/// decor category).
/// </summary>
public class DisplayCategory
{
	public string name;

	/// <summary>
	/// Each constructor sets only its own field, so the other category fields keep their enum
	/// defaults.
	/// </summary>
	bool all;
	WearableItem.ClothingCategory clothing;
	PlaceableItem.FurnitureCategory furniture;
	DecorativeItem.DecorativeCategory decor;

	public DisplayCategory(string name, bool all)
	{
		this.name = name;
		this.all = all;
	}

	public DisplayCategory(string name, WearableItem.ClothingCategory clothing)
	{
		this.name = name;
		this.clothing = clothing;
	}

	public DisplayCategory(string name, PlaceableItem.FurnitureCategory furniture)
	{
		this.name = name;
		this.furniture = furniture;
	}

	public DisplayCategory(string name, DecorativeItem.DecorativeCategory decor)
	{
		this.name = name;
		this.decor = decor;
	}

	/// <summary>
	/// The item's runtime type decides which single field is compared. A tab built for one kind is
	/// still checked against the default of another kind's field, so wearables and decor are tested
	/// by their own IsGivenCategory.
	/// </summary>
	public bool Includes(CollectableItem item)
	{
		if (all)
		{
			return true;
		}
		WearableItem w = item as WearableItem;
		if (w != null)
		{
			return w.IsGivenCategory(clothing);
		}
		PlaceableItem p = item as PlaceableItem;
		if (p != null)
		{
			// A tab whose furniture field is NotApplicable never shows a placeable, even one whose
			// own category is NotApplicable.
			return furniture != PlaceableItem.FurnitureCategory.NotApplicable && p.furnitureCategory == furniture;
		}
		DecorativeItem d = item as DecorativeItem;
		if (d != null)
		{
			return d.IsGivenCategory(decor);
		}
		// Items of none of the three kinds appear only on a tab built with all set to true.
		return false;
	}
}
