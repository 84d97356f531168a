using System;
using Xunit;

public class UI_MailMessageTests : G5Test
{
	readonly SentMail mail = new SentMail { fromWhom = NPCName.tinstle, mailTemplate = Make<SendableMailData>() };

	public UI_MailMessageTests()
	{
		data.npcLibrary = Make<NPCLibrary>();
		data.npcLibrary.npcs = Array.ConvertAll(new[] { NPCName.tinstle, NPCName.melda }, n => { var npc = Make<StaticNPCData>(); (npc.npc, npc.visualName, npc.visualNameShort) = (n, n + " Tink", n + ""); return npc; });
		InventoryManager.I().PlayerName = "Pip";
		mail.mailTemplate.message = "Hi [PLAYERNAME], or [PLAYER NAME]!";
		UI_MailMessage.LocalizeStrings();
		View<UI_JunkGet_Simple>();
		string letter = " addressPlayer:T fromwhom:T end:T msg:T,NewScrollingText msg/end:T";
		View<UI_MailMessage>(letter.Replace(" ", " defaultMail/") + letter.Replace(" ", " hankerMail/"), r =>
			r.GetComponent<UI_MailMessage>().hanker_list = List(r, "hankers", "bgA/txtA:T bgB/txtB:T bgC/itmSpriteA/itmSpriteB:I bgC/itmSpriteA:I portrait_bg/portrait:I"));
	}

	[Fact]
	public void Letter_TypedSignedThenGivesGift()
	{
		(mail.mailTemplate.customSender, mail.customGift.gummies) = ("Mayor", 5);
		var letter = UIManager.I().GetPanel<UI_MailMessage>();
		letter.Init(mail);
		var page = letter.defaultMail;
		Assert.Equal(("To: Pip", "From: tinstle Tink", "thanks tinstle!", ""), (Txt(page, "addressPlayer"), Txt(page, "fromwhom"), letter.btnText.text, Txt(page, "msg/end")));
		letter.Done();
		letter.Done();
		Assert.Equal(("Hi Pip, or Pip!", false), (Txt(page, "msg"), letter.closing));
		Frames(2);
		letter.Done();
		Assert.True(Txt(page, "msg/end") == "- Mayor xx" && letter.closing && InventoryManager.I().money == 5);
	}

	[Fact]
	public void HankerLetter_ListsHankers()
	{
		WorldManager.I().hankerNPCs.AddRange(new[] { NPCName.tinstle, NPCName.melda });
		NPCStatus.Get(NPCName.tinstle).hanker = NPCStatus.Get(NPCName.melda).hanker = Item<CollectableItem>("pie");
		(mail.template, mail.customMessage) = (SentMail.MailMessageTemplate.hanker, "Hey [PLAYERNAME]!");
		var letter = Open<UI_MailMessage>(m => m.Init(mail));
		Assert.Equal(("From: Hanker Bot", "Hey Pip!"), (Txt(letter.hankerMail, "fromwhom"), Txt(letter.hankerMail, "msg")));
		var row = Row(letter.hanker_list, 1).transform;
		Assert.Equal((2, "melda Tink has a hanker for:", "PIE"), (letter.hanker_list.uiList.items.Length, Txt(row, "bgA/txtA"), Txt(row, "bgB/txtB")));
	}
}
