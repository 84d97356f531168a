using UnityEngine;

/// <summary>
/// The joint in the player's hand that shows the held tool; cutscenes and some animations hide it.
/// </summary>
public class ToolJoint : MonoBehaviour
{
	/// <summary>
	/// While set, ShowTool keeps the tool hidden (an animation needs the hand free).
	/// </summary>
	public static bool disableToolForNow_forAnimationStuff;
	public bool hiddenForCutscene;

	public static ToolJoint Get()
	{
		return Player.HasInstance ? Player.instance.GetComponentInChildren<ToolJoint>() : null;
	}

	public static void Cutscene_NoTool_Static(bool noTool)
	{
		ToolJoint joint = Get();
		if (joint != null)
			joint.Cutscene_NoTool(noTool);
	}

	public void Cutscene_NoTool(bool noTool)
	{
		hiddenForCutscene = noTool;
		if (noTool)
			HideTool();
		else
			ShowTool();
	}

	public void ShowTool()
	{
		SetShown(!disableToolForNow_forAnimationStuff && !hiddenForCutscene);
	}

	public void HideTool()
	{
		SetShown(false);
	}

	void SetShown(bool shown)
	{
		for (int i = 0; i < transform.childCount; i++)
			transform.GetChild(i).gameObject.SetActive(shown);
	}
}
