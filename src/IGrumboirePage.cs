/// <summary>
/// A panel that is a page of the grumboire.
/// </summary>
public interface IGrumboirePage
{
	UILibrary.GrumboirePage PageOfGrumboire();
}
