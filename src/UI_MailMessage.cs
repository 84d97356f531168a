/*
 * Shows a received letter in one of two layouts, types its body out through a scrolling text, then
 * signs it off and lets the player close it. Init stores the mail and switches on its template to
 * Init_Normal or Init_Hanker. Each of those starts EndLetter, which waits for the text to finish,
 * writes the sign-off and sets canClose. Done uses that state: one press skips the typing, and a
 * later press closes the letter and passes any gift to the reward panel. The hanker layout also
 * fills a list with one row per hanker NPC through DrawHanker. LocalizeStrings must run before
 * Init, because both layouts format the static TextObjects.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UI_MailMessage : UI_Panel, IRecordInstance
{
	public static UI_MailMessage instance;

	public TMPro.TMP_Text btnText;

	/// <summary>
	/// Set only by EndLetter, after the text is complete and a short pause; Done will not close
	/// until it is true.
	/// </summary>
	public bool canClose;

	public RectTransform defaultMail;

	public RectTransform hankerMail;

	public RectTransform badgeMail;

	public ListBehaviourHandler hanker_list;

	/// <summary>
	/// Assigned by Init; Init_Normal, Init_Hanker and Done all read it, so Init must come first.
	/// </summary>
	private SentMail mail;

	/// <summary>
	/// Points to the scrolling text of whichever layout is active; EndLetter and Done poll it for
	/// completion.
	/// </summary>
	private NewScrollingText message;

	public static TextObject thanksBtn;

	public static TextObject hankerbotName;

	public static TextObject fromPrefix;

	public static TextObject toPrefix;

	public static TextObject xHasAHankerFor;

	private Reward[] customs;

	public void RecordInstance()
	{
		instance = this;
	}

	/// <summary>
	/// Fills the static TextObjects; their {0} slots are filled later by ToString arguments in
	/// Init_Normal, Init_Hanker and DrawHanker.
	/// </summary>
	public static void LocalizeStrings()
	{
		thanksBtn = TextObject.Create("SendableMail/thanksBtn", "thanks {0}!");
		hankerbotName = TextObject.Create("SendableMail/hankerbotName", "Hanker Bot");
		fromPrefix = TextObject.Create("SendableMail/fromPrefix", "From: {0}");
		toPrefix = TextObject.Create("SendableMail/toPrefix", "To: {0}");
		xHasAHankerFor = TextObject.Create("SendableMail/hankerString", "{0} has a hanker for:");
	}

	public void Init(SentMail sentMail)
	{
		mail = sentMail;
		// Each template switches on its own layout root before filling it.
		switch (sentMail.template)
		{
		case SentMail.MailMessageTemplate.normal:
			defaultMail.gameObject.SetActive(true);
			Init_Normal();
			break;
		case SentMail.MailMessageTemplate.hanker:
			hankerMail.gameObject.SetActive(true);
			Init_Hanker();
			break;
		}
		ServiceSingleton<AudioManager>.I().PlaySequence(AudioLibrary.Get().mailLetterOpenSound);
	}

	public void Init_Normal()
	{
		string shortName = "n/a";
		string fullName = "n/a";
		// A fromWhom of 0 keeps "n/a" for both names, and a non-empty customSender overrides the
		// NPC names either way.
		if (mail.fromWhom != 0)
		{
			shortName = StaticNPCData.Get(mail.fromWhom).npcNameShort_obj;
			fullName = StaticNPCData.Get(mail.fromWhom).npcName_obj;
		}
		if (mail.customSender != "" && mail.customSender != null)
		{
			shortName = mail.customSender;
			fullName = mail.customSender;
		}
		defaultMail.Find("addressPlayer").GetComponent<TMPro.TMP_Text>().text = toPrefix.ToString(ManagerSingleton<InventoryManager>.I().PlayerName);
		defaultMail.Find("fromwhom").GetComponent<TMPro.TMP_Text>().text = fromPrefix.ToString(fullName);
		TMPro.TMP_Text signOff = defaultMail.Find("msg/end").GetComponent<TMPro.TMP_Text>();
		message = defaultMail.Find("msg").GetComponent<NewScrollingText>();
		string body = StandardReplacer(mail.mailTemplate.Message);
		((RectTransform)message.transform).sizeDelta = message.CalculateHeight(body);
		message.BeginWrite(body);
		// Blanked here; EndLetter writes the sign-off once the body has finished typing.
		signOff.text = "";
		btnText.text = thanksBtn.ToString(shortName);
		// The template's custom sender is applied after the button text is set, so it changes only
		// the sign-off. With customSender "A" and customSender_obj "B", the button reads "thanks
		// A!" and the sign-off reads "- B xx".
		if (!string.IsNullOrEmpty(mail.mailTemplate.customSender_obj))
		{
			shortName = (fullName = mail.mailTemplate.customSender_obj);
		}
		StartCoroutine(EndLetter(shortName, signOff));
	}

	public void Init_Hanker()
	{
		hankerMail.Find("addressPlayer").GetComponent<TMPro.TMP_Text>().text = toPrefix.ToString(ManagerSingleton<InventoryManager>.I().PlayerName);
		hankerMail.Find("fromwhom").GetComponent<TMPro.TMP_Text>().text = fromPrefix.ToString(hankerbotName.ToString());
		TMPro.TMP_Text signOff = hankerMail.Find("end").GetComponent<TMPro.TMP_Text>();
		message = hankerMail.Find("msg").GetComponent<NewScrollingText>();
		message.BeginWrite(StandardReplacer(mail.customMessage));
		btnText.text = thanksBtn.ToString(hankerbotName.ToString());
		StartCoroutine(EndLetter(hankerbotName.ToString(), signOff));
		// The render delegate is appended, so calling this twice on the same panel would draw each hanker
		// row twice.
		hanker_list.renderDelegate += DrawHanker;
		hanker_list.FillList(ManagerSingleton<WorldManager>.I().hankerNPCs.Count);
	}

	private void DrawHanker(int index, Transform root)
	{
		// Row index maps straight into hankerNPCs, the same list whose Count sized the list in
		// Init_Hanker.
		NPCName npc = ManagerSingleton<WorldManager>.I().hankerNPCs[index];
		CollectableItem hanker = NPCStatus.Get(npc).hanker;
		root.Find("bgA/txtA").GetComponent<TMPro.TMP_Text>().text = xHasAHankerFor.ToString(StaticNPCData.Get(npc).npcName_obj);
		root.Find("bgB/txtB").GetComponent<TMPro.TMP_Text>().text = hanker.DisplayName().ToUpper();
		// The item sprite is set on both the outer image and its child.
		root.Find("bgC/itmSpriteA").GetComponent<Image>().sprite = hanker.Sprite;
		root.Find("bgC/itmSpriteA/itmSpriteB").GetComponent<Image>().sprite = hanker.Sprite;
		Image portrait = root.Find("portrait_bg/portrait").GetComponent<Image>();
		portrait.sprite = StaticNPCData.Get(npc).portrait;
		// Resizes the portrait image to the pixel size of the NPC's sprite.
		portrait.SetNativeSize();
	}

	private IEnumerator EndLetter(string sender, TMPro.TMP_Text xxText)
	{
		// Polls once per frame until the scrolling text reports it is done.
		while (!message.IsComplete())
		{
			yield return null;
		}
		// Realtime wait, so the pause still runs if Time.timeScale is zero.
		yield return new WaitForSecondsRealtime(0.1f);
		if (xxText != null)
		{
			xxText.text = "- " + sender + " xx";
		}
		canClose = true;
	}

	public void Done()
	{
		// A press while text is still typing finishes it instead of closing. A press before
		// EndLetter sets canClose does nothing.
		if (!message.IsComplete())
		{
			message.End();
		}
		else if (canClose)
		{
			BeginClose();
			ServiceSingleton<AudioManager>.I().PlaySequence(AudioLibrary.Get().mailLetterCloseSound);
			if (mail.HasGift())
			{
				// The gift panel opens after closing has begun.
				ManagerSingleton<UIManager>.I().GetPanel<UI_JunkGet_Simple>(null, 0).Go(mail.Gift().AsRewards(), NPCName.nobody, hide: false, canInput: true);
			}
		}
	}

	private string StandardReplacer(string t)
	{
		// Both spellings of the placeholder are replaced, matching case exactly.
		return t.Replace("[PLAYERNAME]", ManagerSingleton<InventoryManager>.I().PlayerName).Replace("[PLAYER NAME]", ManagerSingleton<InventoryManager>.I().PlayerName);
	}
}
