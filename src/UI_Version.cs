using TMPro;
using UnityEngine;

/// <summary>
/// The corner label with the game's version, and the frame rate when showFPS is on.
/// </summary>
public class UI_Version : UI_Panel, IRecordInstance
{
	public static UI_Version instance;
	public static bool showFPS;

	public TMP_Text text;

	float fps;

	public void RecordInstance()
	{
		instance = this;
	}

	/// <summary>
	/// Redraws the open label (after showFPS changed).
	/// </summary>
	public static void Refresh()
	{
		if (instance != null)
		{
			instance.Draw();
		}
	}

	void Draw()
	{
		string version = string.Join(".", BuildProperties.version);
		text.text = showFPS ? version + "  " + Mathf.RoundToInt(fps) + " fps" : version;
	}

	void Update()
	{
		if (Time.unscaledDeltaTime > 0f)
		{
			fps = Mathf.Lerp(fps, 1f / Time.unscaledDeltaTime, 0.1f);
		}
		Draw();
	}
}
