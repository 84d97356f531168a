using UnityEngine;

/// <summary>
/// A letter that can be sent to the player: its text, who it says it is from when that is not an NPC, and a
/// gift that comes with it.
/// </summary>
[CreateAssetMenu(fileName = "Mail", menuName = "Scriptable/New Sendable Mail")]
public class SendableMailData : ScriptableObject
{
	[TextArea(3, 20)]
	public string message;
	public string customSender;
	public SentMail.MailGift gift = new SentMail.MailGift();

	/// <summary>
	/// The letter's text in the current language.
	/// </summary>
	public string Message => TextObject.Create("SendableMail/message_" + name, message).ToString();

	/// <summary>
	/// The sender's name in the current language; empty when the letter is signed by its NPC.
	/// </summary>
	public string customSender_obj => string.IsNullOrEmpty(customSender) ? "" : TextObject.Create("SendableMail/sender_" + name, customSender).ToString();
}
