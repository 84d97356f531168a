using UnityEngine;

public static class TransformExtensions
{
	/// <summary>
	/// The transform as the RectTransform a UI object has; null for a plain transform.
	/// </summary>
	public static RectTransform AsRect(this Transform t)
	{
		return t as RectTransform;
	}
}
