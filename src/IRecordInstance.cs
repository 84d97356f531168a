/// <summary>
/// A panel that keeps a static reference to its open instance; UIManager.GetPanel calls RecordInstance on a new panel
/// before its Awake runs.
/// </summary>
public interface IRecordInstance
{
	void RecordInstance();
}
