using Minigames.ArcadeBittleBurrow;
using UnityEngine;

/// <summary>
/// An arcade cabinet in Port Forward: playing it sets up its minigame (the prefab of its manager, camera and spawn,
/// which the arcade removes when the player leaves it) and opens the cabinet's screen on the minigame's start.
/// </summary>
public class ArcadeCabinet : MonoBehaviour, IInteractable
{
	public GameObject minigame;

	public bool CanBeInteractedWith()
	{
		return minigame != null;
	}

	public void DetermineAction(PlayerInteraction i)
	{
		if (i.btnPress == 0)
			i.completeAction += PlayArcade;
	}

	void PlayArcade(PlayerInteraction i)
	{
		Instantiate(minigame);
		ServiceSingleton<GameManager>.I().TransitionState(GameManager.GameState.cutscene_noFrame);
		ManagerSingleton<UIManager>.I().GetPanel<UI_ArcadeBittleBurrow_Cabinet>();
	}

	public string[] FetchHeaders()
	{
		return new string[] { };
	}
}
