/// <summary>
/// Holds the table of contents of the saves (OobSave.OobletsTOC) for the whole run, once it is loaded.
/// </summary>
public class OobletsTOCHolder : ManagerSingleton<OobletsTOCHolder>
{
	[System.NonSerialized]
	public OobSave.OobletsTOC toc;
	[System.NonSerialized]
	public bool loaded;

	public static bool Loaded()
	{
		return I().loaded && I().toc != null;
	}

	/// <summary>
	/// Replaces the held table with an empty one (no saves, EULA not agreed).
	/// </summary>
	public void New()
	{
		toc = new OobSave.OobletsTOC();
		loaded = true;
	}
}
