using System;
using UnityEngine;

/// <summary>
/// How an item sits in the player's hand.
/// </summary>
[Serializable]
public class HoldableItemProperties
{
	public Vector3 pos;
	public Vector3 rot;
	public float scale = 1f;
}
