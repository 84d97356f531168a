/*
 * Checks which look RenderUIMesh gives an item. An item's replacement texture comes first, then
 * its replacement material, and otherwise the bigger swatch at triple scale.
 */
using UnityEngine;
using Xunit;
using static Xunit.Assert;

public class OobletsItemTests : SpawnedPlayerTest
{
	[Fact]
	public void RenderUIMesh_InTextureElseMaterialElseSwatch()
	{
		var view = new GameObject("icon").AddComponent<RenderUIMesh>();
		// Renders the named item into the shared view and returns the renderer of the mesh it
		// shows.
		MeshRenderer Shown(string item)
		{
			Item(item).RenderUIMesh(view);
			return view.GetRendereredMesh().GetComponent<MeshRenderer>();
		}
		Same(GraphicsLibrary.Get().biggerSwatch, Shown("Caroot").sharedMaterial);
		Equal(Vector3.one * 3f, view.GetRendereredMesh().transform.localScale);
		Same(Item("Chest").replacementMaterial, Shown("Chest").sharedMaterial);
		Same(Item("GotsaponToken").replacementTexture, Shown("GotsaponToken").sharedMaterial.mainTexture);
	}
}
