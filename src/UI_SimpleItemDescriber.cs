using TMPro;
using UnityEngine;

/// <summary>
/// Describes an item: its name, its description, the tag line of its kind, and per mode a detail line (none, how
/// many the player carries, or its slurry value).
/// </summary>
public class UI_SimpleItemDescriber : MonoBehaviour
{
	public enum Mode { none, inventory, slurry }

	public TMP_Text header;
	public TMP_Text description;
	public TMP_Text tagText;
	public TMP_Text detail;
	public Mode mode;

	public static TextObject youHaveX;
	public static TextObject slurryValueX;
	public static TextObject[] tagNames;

	public static void LocalizeStrings()
	{
		youHaveX = TextObject.Create("UI_Describer/youHaveX", "You have: {0}");
		slurryValueX = TextObject.Create("UI_Describer/slurryValueX", "Slurry: {0}");
		tagNames = new TextObject[]
		{
			TextObject.Create("UI_Describer/tag_none", ""),
			TextObject.Create("UI_Describer/tag_unused", ""),
			TextObject.Create("UI_Describer/tag_trinket", "trinket"),
			TextObject.Create("UI_Describer/tag_genericSeed", "seed"),
			TextObject.Create("UI_Describer/tag_oobletSeed", "ooblet seed"),
			TextObject.Create("UI_Describer/tag_oobletAccessory", "ooblet accessory"),
			TextObject.Create("UI_Describer/tag_rawFood", "food"),
			TextObject.Create("UI_Describer/tag_unlock", "unlock"),
		};
	}

	public void Mode_None()
	{
		mode = Mode.none;
	}

	public void Mode_Inventory()
	{
		mode = Mode.inventory;
	}

	public void Mode_Slurry()
	{
		mode = Mode.slurry;
	}

	/// <summary>
	/// No item (UI_FloatingItemDescriber.DescribeThis allows none) renders blank.
	/// </summary>
	public void RenderDescription_Generic(CollectableItem item)
	{
		if (item == null)
		{
			CustomDescription("", "", OverallTag.none);
			return;
		}
		header.text = item.DisplayName();
		description.text = item.GetDescription(true);
		RenderTag(item.overallTag);
		switch (mode)
		{
			case Mode.inventory:
				ShowDetail(youHaveX.ToString(InventoryManager.PlayerInv().HowManyOfThis(item).ToString()));
				break;
			case Mode.slurry:
				ShowDetail(slurryValueX.ToString(item.slurryValue.ToString()));
				break;
			default:
				ShowDetail("");
				break;
		}
	}

	public void CustomDescription(string desc, string headerText, OverallTag tag)
	{
		header.text = headerText;
		description.text = desc;
		RenderTag(tag);
		ShowDetail("");
	}

	/// <summary>
	/// Shows the tag line of the kind; none and unused show none.
	/// </summary>
	public void RenderTag(OverallTag tag)
	{
		string name = tagNames != null && (int)tag < tagNames.Length ? tagNames[(int)tag].ToString() : tag.ToString();
		tagText.text = name;
		tagText.gameObject.SetActive(tag != OverallTag.none && tag != OverallTag.unused && name != "");
	}

	public void HideTag()
	{
		tagText.gameObject.SetActive(false);
	}

	void ShowDetail(string s)
	{
		if (detail != null)
		{
			detail.text = s;
			detail.gameObject.SetActive(s != "");
		}
	}
}
