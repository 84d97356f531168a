/// <summary>
/// Something whose tooltip shows a progress meter; GetProgress is 0 to 1.
/// </summary>
public interface IProgressShow
{
	float GetProgress();
}
