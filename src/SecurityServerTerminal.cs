using UnityEngine;

/// <summary>
/// The security server in Bungle HQ: until it is dealt with, using it opens its screen, whose intro leads into the
/// server battle.
/// </summary>
public class SecurityServerTerminal : MonoBehaviour, IInteractable
{
	public float textDelay = 0.5f;

	public bool CanBeInteractedWith()
	{
		return EventChain_BungleHQ.instance != null && EventChain_BungleHQ.GetES() < EventChain_BungleHQ.EventState.serverDone && UI_SecurityServer.instance == null;
	}

	public void DetermineAction(PlayerInteraction i)
	{
		if (i.btnPress == 0)
			i.completeAction += HackServer;
	}

	void HackServer(PlayerInteraction i)
	{
		ManagerSingleton<UIManager>.I().GetPanel<UI_SecurityServer>().Init(UI_SecurityServer.DisplayTypes.intro, textDelay);
	}

	public string[] FetchHeaders()
	{
		return new string[] { };
	}
}
