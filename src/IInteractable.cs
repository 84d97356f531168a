/// <summary>
/// Something the player can act on: it adds its actions to a PlayerInteraction (by the button pressed and the
/// item held), says whether it can be used now, and gives the header lines of its tooltip.
/// </summary>
public interface IInteractable
{
	void DetermineAction(PlayerInteraction i);
	bool CanBeInteractedWith();
	string[] FetchHeaders();
}
