using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A glint that sweeps across a button again and again while go is set (a button the player can use now).
/// </summary>
public class ButtonShimmer : MonoBehaviour
{
	public bool go;
	public RectTransform shine;
	public float sweepWidth = 200f;
	public float sweepTime = 0.6f;
	public float pause = 1.5f;

	float time;

	void Update()
	{
		if (shine == null)
		{
			return;
		}
		shine.gameObject.SetActive(go);
		if (!go)
		{
			time = 0f;
			return;
		}
		time = (time + Time.unscaledDeltaTime) % (sweepTime + pause);
		float k = Mathf.Clamp01(time / sweepTime);
		shine.anchoredPosition = new Vector2(Mathf.Lerp(-sweepWidth * 0.5f, sweepWidth * 0.5f, k), shine.anchoredPosition.y);
	}
}
