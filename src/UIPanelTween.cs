using System;
using UnityEngine;

/// <summary>
/// How a panel comes in and goes out: it slides from openOffset and scales from openScale to its place over duration
/// (unscaled seconds), and back out to closeOffset and closeScale when it closes. A duration of 0 is instant.
/// </summary>
[Serializable]
public class UIPanelTween
{
	public float duration = 0.2f;
	public Vector2 openOffset;
	public Vector2 closeOffset;
	public float openScale = 0.9f;
	public float closeScale = 0.9f;
	public bool fade = true;
}
