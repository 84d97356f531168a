using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Something the player is given: gummies, an item, a recipe or a custom unlock.
/// </summary>
[Serializable]
public class Reward
{
	public enum RewardType
	{
		nullReward,
		money,
		item,
		recipe,
		customUnlock,
	}

	public RewardType rewardType;
	public OobletsItem item;
	public int quantity = 1;

	/// <summary>
	/// The key of what a custom unlock opens (UI_JunkGet_Simple.UnlockCustomUnlock).
	/// </summary>
	public string customUnlockType;
	public string customUnlock_title;
	[TextArea]
	public string customUnlock_desc;

	public string customUnlock_title_obj => TextObject.Create("Rewards/customUnlockTitle_" + customUnlockType, customUnlock_title).ToString();
	public string customUnlock_desc_obj => TextObject.Create("Rewards/customUnlockDesc_" + customUnlockType, customUnlock_desc).ToString();

	static TextObject gummies;

	public string DisplayName()
	{
		switch (rewardType)
		{
		case RewardType.money:
			if (gummies == null)
				gummies = TextObject.Create("Rewards/gummies", "{0} gummies");
			return gummies.ToString(quantity.ToString());
		case RewardType.item:
		case RewardType.recipe:
			if (item == null) return "";
			return quantity > 1 ? quantity + " " + item.DisplayName(true) : item.DisplayName(false);
		case RewardType.customUnlock:
			return customUnlock_title_obj;
		default:
			return "";
		}
	}

	/// <summary>
	/// The item's name, without the count.
	/// </summary>
	public string Description_Item()
	{
		return item != null ? item.DisplayName(quantity > 1) : DisplayName();
	}

	public void DrawSprite(Image img)
	{
		if (item != null)
			img.sprite = item.Sprite;
		else if (rewardType == RewardType.money)
			img.sprite = ItemLibrary.Get().gummy.Sprite;
		else
			img.sprite = GraphicsLibrary.Get().fallbackSprite;
	}

	public override string ToString()
	{
		return DisplayName();
	}
}
