/// <summary>
/// Holds the table of contents of the saves (OobSave.OobletsTOC) for the whole run, once it is loaded.
/// </summary>
public class OobletsTOCHolder
{
	static OobletsTOCHolder instance;

	public OobSave.OobletsTOC toc;
	public bool loaded;

	public static OobletsTOCHolder I()
	{
		if (instance == null)
		{
			instance = new OobletsTOCHolder();
		}
		return instance;
	}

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
