using System;
using System.Collections.Generic;

/// <summary>
/// A letter in the player's mailbox: a normal letter from an NPC or a custom sender, written
/// from a SendableMailData, or the hanker bot's list of what the NPCs hanker for.
/// </summary>
[Serializable]
public class SentMail
{
	public enum MailMessageTemplate
	{
		normal,
		hanker,
	}

	/// <summary>
	/// What comes with a letter: gummies and items.
	/// </summary>
	[Serializable]
	public class MailGift
	{
		public int gummies;
		public ItemLibrary.ItemAndAmount[] items = new ItemLibrary.ItemAndAmount[0];

		public bool IsEmpty()
		{
			if (gummies > 0)
				return false;
			if (items == null)
				return true;
			for (int i = 0; i < items.Length; i++)
			{
				if (items[i] != null && items[i].itm != null && items[i].amount > 0)
					return false;
			}
			return true;
		}

		public Reward[] AsRewards()
		{
			List<Reward> rewards = new List<Reward>();
			if (gummies > 0)
				rewards.Add(new Reward { rewardType = Reward.RewardType.money, quantity = gummies });
			if (items != null)
			{
				for (int i = 0; i < items.Length; i++)
				{
					if (items[i] == null || items[i].itm == null || items[i].amount <= 0)
						continue;
					rewards.Add(new Reward { rewardType = Reward.RewardType.item, item = items[i].itm, quantity = items[i].amount });
				}
			}
			return rewards.ToArray();
		}
	}

	public MailMessageTemplate template;
	public NPCName fromWhom;
	/// <summary>
	/// A sender's name that replaces the NPC's; empty for none.
	/// </summary>
	public string customSender = "";
	public SendableMailData mailTemplate;
	/// <summary>
	/// The text of a letter not written from a template (the hanker bot's).
	/// </summary>
	public string customMessage = "";
	/// <summary>
	/// A gift of this letter alone; when it is empty, the template's gift comes instead.
	/// </summary>
	public MailGift customGift = new MailGift();

	public MailGift Gift()
	{
		if (customGift != null && !customGift.IsEmpty())
			return customGift;
		return mailTemplate != null ? mailTemplate.gift : null;
	}

	public bool HasGift()
	{
		MailGift gift = Gift();
		return gift != null && !gift.IsEmpty();
	}
}
