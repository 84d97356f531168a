/// <summary>
/// The joint of the player a wearable mesh is attached to.
/// </summary>
public enum WearableHook
{
	head,
	face,
	mouth,
	back,
	hand,
	feet
}
