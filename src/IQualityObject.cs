/// <summary>
/// Something whose look depends on the graphics quality: MetaManager asks each one to refresh before it sets a new
/// quality level.
/// </summary>
public interface IQualityObject
{
	void RefreshQualitySettings();
}
