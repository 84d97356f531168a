/*
 * Data asset for a building decoration: its name, cost, category, texture or meshes, colour and UI
 * scale.
 */
using UnityEngine;

public class PlayerBuildingDecor : ScriptableObject
{
	public enum DecorType
	{
		innerWalls,
		flooring,
		outerWalls,
		interiorDecor,
		exteriorDecor
	}

	public string visualName;

	public int cost;

	public DecorType type;

	public Texture2D texture;

	public string usesPrefabTaggedWith;

	public Mesh[] meshes;

	public Color color;

	public Vector2 textureOffset;

	public float scaleInUI = 3f;

	/// <summary>
	/// True only for inner walls, flooring and interior decor. Outer walls and exterior decor give
	/// false.
	/// </summary>
	public bool IsInterior()
	{
		if (type != DecorType.innerWalls && type != DecorType.interiorDecor && type != DecorType.flooring)
		{
			return false;
		}
		return true;
	}
}
