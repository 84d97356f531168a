using UnityEngine;

/// <summary>
/// The camera settings (DataLibrary.cameraLibrary): the default one and the named ones that code switches to
/// by name.
/// </summary>
public class CameraLibrary : ScriptableObject
{
	public CameraSetting defaultSetting;
	public CameraSetting[] settings;

	public static CameraLibrary Get()
	{
		return DataLibrary.Get().cameraLibrary;
	}

	public CameraSetting GetSetting(string settingName)
	{
		for (int i = 0; i < settings.Length; i++)
			if (settings[i] != null && settings[i].name == settingName)
				return settings[i];
		Debug.LogWarning("no camera setting named " + settingName);
		return null;
	}
}
