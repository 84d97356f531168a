using TMPro;
using UnityEngine;

/// <summary>
/// A burst of comic-book text ("KAPOW!") that pops up over the action and goes after lifetime seconds.
/// </summary>
public class UI_KapowText : UI_Panel, IRecordInstance
{
	public static UI_KapowText instance;
	public static TextObject[] kapows;

	public TMP_Text text;
	public float lifetime = 1f;

	float shownFor;

	public void RecordInstance()
	{
		instance = this;
	}

	public static void LocalizeStrings()
	{
		kapows = new TextObject[]
		{
			TextObject.Create("UI_Kapow/kapow", "KAPOW!"),
			TextObject.Create("UI_Kapow/bam", "BAM!"),
			TextObject.Create("UI_Kapow/zoink", "ZOINK!"),
			TextObject.Create("UI_Kapow/wow", "WOW!"),
		};
	}

	void Start()
	{
		text.text = kapows[Random.Range(0, kapows.Length)].ToString();
	}

	void Update()
	{
		shownFor += Time.unscaledDeltaTime;
		if (shownFor >= lifetime && !closing)
		{
			BeginClose();
		}
	}
}
