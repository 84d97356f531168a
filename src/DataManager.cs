using UnityEngine;

/// <summary>
/// Holds the game's DataLibrary (loaded from Resources "DataLibrary") and gives it its DeveloperSettings (from
/// Resources "DeveloperSettings"), which the asset does not save.
/// </summary>
public class DataManager : ServiceSingleton<DataManager>
{
	[SerializeField]
	DataLibrary dataLibrary;
	public DeveloperSettings developerSettings;

	public DataLibrary DataLibrary
	{
		get
		{
			if (dataLibrary == null)
				dataLibrary = Resources.Load<DataLibrary>("DataLibrary");
			if (dataLibrary != null && dataLibrary.devSettings == null)
			{
				if (developerSettings == null)
					developerSettings = Resources.Load<DeveloperSettings>("DeveloperSettings");
				dataLibrary.devSettings = developerSettings;
			}
			return dataLibrary;
		}
	}
}
