/*
 * Opens a letter from Polt built on the welcome-letter template and checks how the message panel
 * reveals it. The first press of done completes the message. The second shows the signature,
 * closes the panel and hands out the gift, seen as a junk-get popup and 25 more money. A second
 * test uses the hanker template, which lists each NPC in the world's hanker list with the item
 * they want.
 */
using UnityEngine;
using Xunit;

public class UI_MailMessageTests : OobletsAndFurnitureTest
{
	readonly SentMail mail = new SentMail { fromWhom = NPCName.polt };

	public UI_MailMessageTests()
	{
		mail.mailTemplate = Resources.Load<SendableMailData>("Mail/WelcomeLetter");
		InventoryManager.I().PlayerName = "Pip";
	}

	[Fact]
	public void Letter_TypedThenSigned_ThenClosesGivingItsGift()
	{
		var letter = Get<UI_MailMessage>();
		letter.Init(mail);
		var page = letter.defaultMail;
		Assert.Equal(("To: Pip", "From: Polt", "thanks Polt!", ""), (Txt(page, "addressPlayer"), Txt(page, "fromwhom"), letter.btnText.text, Txt(page, "msg/end")));
		Tap("UIManager/UI/UI_MailMessage/done");
		// The first tap only finishes the message text; the panel stays open.
		Assert.Equal(("Hi Pip, or Pip! Welcome to town.", false), (Txt(page, "msg"), letter.closing));
		Frames(2);
		// Money is read just before the second tap, so the +25 check counts only the gift.
		int money = InventoryManager.I().money;
		Tap("UIManager/UI/UI_MailMessage/done");
		Assert.True(Txt(page, "msg/end") == "- Polt xx" && letter.closing);
		Assert.NotNull(UIManager.I().GetOpenPanel<UI_JunkGet_Simple>());
		Assert.Equal(money + 25, InventoryManager.I().money);
	}

	[Fact]
	public void HankerLetter_ListsHankers()
	{
		WorldManager.I().hankerNPCs.AddRange(new[] { NPCName.polt, NPCName.melda });
		NPCStatus.Get(NPCName.polt).hanker = NPCStatus.Get(NPCName.melda).hanker = Item("WildBerries");
		(mail.template, mail.customMessage) = (SentMail.MailMessageTemplate.hanker, "Hey [PLAYERNAME]!");
		var letter = Get<UI_MailMessage>();
		letter.Init(mail);
		Frames(3);
		Assert.Equal(("From: Hanker Bot", "Hey Pip!"), (Txt(letter.hankerMail, "fromwhom"), Txt(letter.hankerMail, "msg")));
		var row = Row(letter.hanker_list, 1);
		// Row 1 is Melda, the second name added, and the item name shows in capitals.
		Assert.Equal((2, "Melda has a hanker for:", "WILD BERRIES"), (letter.hanker_list.uiList.items.Length, Txt(row, "bgA/txtA"), Txt(row, "bgB/txtB")));
	}
}
