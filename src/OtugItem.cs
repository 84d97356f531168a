using UnityEngine;

/// <summary>
/// A one-time-use battle move sold as a card; the card shows its move's graphic and colour.
/// </summary>
public class OtugItem : CollectableItem
{
	public BattleMove_New move;

	public override void SpecialMeshRender(GameObject renderedMesh)
	{
		SpecialMeshRender_Static(renderedMesh, move);
	}

	/// <summary>
	/// Paints a card mesh with the move: its graphic as the texture, tinted with its colour.
	/// </summary>
	public static void SpecialMeshRender_Static(GameObject renderedMesh, BattleMove_New move)
	{
		if (renderedMesh == null || move == null)
		{
			return;
		}
		MeshRenderer r = renderedMesh.GetComponentInChildren<MeshRenderer>();
		if (r == null)
		{
			return;
		}
		Material m = new Material(r.sharedMaterial);
		m.mainTexture = move.graphic;
		m.color = move.moveColor;
		r.material = m;
	}
}
