/*
 * Collectable item that carries several mesh variants and picks which one to show by variation
 * index.
 */
using UnityEngine;

public class NurnyItem : CollectableItem
{
	public Mesh[] meshes;

	/// <summary>
	/// The variation is used directly as an array index, so it must lie between 0 and meshes.Length
	/// - 1.
	/// </summary>
	public override Mesh GetMesh(int itemVariation = 0)
	{
		return meshes[itemVariation];
	}

	public int GetRandomVariation()
	{
		// The integer overload of Random.Range excludes its upper bound, so with 3 meshes this
		// returns 0, 1 or 2.
		return Random.Range(0, meshes.Length);
	}
}
