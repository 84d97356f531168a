using System.Collections;
using UnityEngine;

/// <summary>
/// The joint in the player's hand that shows a prop for a moment (a rock being smashed), apart from the held tool.
/// </summary>
public class PropJoint : MonoBehaviour
{
	GameObject prop;
	Coroutine showing;

	/// <summary>
	/// The player's prop joint; one is put in the player's hand if the model has none.
	/// </summary>
	public static PropJoint Get()
	{
		if (!Player.HasInstance)
			return null;
		PropJoint joint = Player.instance.GetComponentInChildren<PropJoint>();
		if (joint == null)
			joint = Player.instance.hand.gameObject.AddComponent<PropJoint>();
		return joint;
	}

	/// <summary>
	/// Shows the mesh in the hand at the scale for the given seconds, in place of any prop shown before; hideTool
	/// puts the held tool away meanwhile.
	/// </summary>
	public void RenderThis(Mesh mesh, float time, float scale, bool hideTool)
	{
		Clear();
		prop = HelperMonkey.MakeMesh(mesh);
		prop.transform.SetParent(transform, false);
		prop.transform.localPosition = Vector3.zero;
		prop.transform.localRotation = Quaternion.identity;
		prop.transform.localScale = Vector3.one * scale;
		showing = StartCoroutine(ShowFor(time, hideTool ? ToolJoint.Get() : null));
	}

	IEnumerator ShowFor(float time, ToolJoint tool)
	{
		if (tool != null)
			tool.HideTool();
		yield return new WaitForSeconds(time);
		showing = null;
		Clear();
		if (tool != null)
			tool.ShowTool();
	}

	void Clear()
	{
		if (showing != null)
		{
			StopCoroutine(showing);
			showing = null;
			ToolJoint tool = ToolJoint.Get();
			if (tool != null)
				tool.ShowTool();
		}
		if (prop != null)
			Destroy(prop);
		prop = null;
	}
}
