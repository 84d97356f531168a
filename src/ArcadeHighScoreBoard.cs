using UnityEngine;

/// <summary>
/// The high-score board of the Port Forward arcade: reading it shows each minigame's best score.
/// </summary>
public class ArcadeHighScoreBoard : MonoBehaviour, IInteractable
{
	public bool CanBeInteractedWith()
	{
		return true;
	}

	public void DetermineAction(PlayerInteraction i)
	{
		if (i.btnPress == 0)
			i.completeAction += ReadHighScores;
	}

	void ReadHighScores(PlayerInteraction i)
	{
		ManagerSingleton<UIManager>.I().GetPanel<UI_PortforwardHighScoreBoard>();
	}

	public string[] FetchHeaders()
	{
		return new string[] { };
	}
}
