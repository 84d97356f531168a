/// <summary>
/// The prompt shown when the platform's storage fails to save; closed once saving works again.
/// </summary>
public class UI_PlatformSaveError : UI_Panel, IRecordInstance
{
	public static UI_PlatformSaveError instance;

	public void RecordInstance()
	{
		instance = this;
	}
}
