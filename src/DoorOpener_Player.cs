using UnityEngine;

/// <summary>
/// A door the player goes through to another scene: the first context button leads to the scene it opens onto,
/// arriving at that scene's entrance back to this one (or at the entrance named arriveAt).
/// </summary>
public class DoorOpener_Player : MonoBehaviour, IInteractable
{
	public SceneTag leadsTo;
	public string arriveAt;
	public float fadeTime = 0.4f;

	public static TextObject enter;

	public static void LocalizeStrings()
	{
		enter = TextObject.Create("DoorOpener_Player/enter", "Enter");
	}

	public bool CanBeInteractedWith()
	{
		return true;
	}

	public string[] FetchHeaders()
	{
		return new string[] { enter.ToString() };
	}

	public void DetermineAction(PlayerInteraction i)
	{
		if (i.btnPress == 0)
			i.completeAction += GoThrough;
	}

	void GoThrough(PlayerInteraction i)
	{
		GameManager gm = ServiceSingleton<GameManager>.I();
		gm.sceneTransition = new SceneTransition(leadsTo, fadeTime, fadeTime);
		if (!string.IsNullOrEmpty(arriveAt))
			gm.sceneTransition.customEntrance = arriveAt;
		gm.BeginLoadScene();
	}
}
