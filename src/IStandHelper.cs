/// <summary>
/// An interactable that says where the player must stand to use it.
/// </summary>
public interface IStandHelper
{
	NumberLibrary.MinMax GetStandDistance();
	PlayerInteraction.StandRequirement GetStandRequirement();
}
