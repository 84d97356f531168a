using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's mailbox on the farm: while letters are in it, opening it reads the oldest one, which leaves the box.
/// </summary>
public class Mailbox : MonoBehaviour, IInteractable
{
	public bool CanBeInteractedWith()
	{
		return ManagerSingleton<WorldManager>.I().mailbox.Count > 0 && UI_MailMessage.instance == null;
	}

	public void DetermineAction(PlayerInteraction i)
	{
		if (i.btnPress == 0)
			i.completeAction += ReadMail;
	}

	void ReadMail(PlayerInteraction i)
	{
		List<SentMail> mail = ManagerSingleton<WorldManager>.I().mailbox;
		SentMail letter = mail[0];
		mail.RemoveAt(0);
		ManagerSingleton<UIManager>.I().GetPanel<UI_MailMessage>().Init(letter);
	}

	public string[] FetchHeaders()
	{
		return new string[] { };
	}
}
