using UnityEngine;
using Xunit;
using static Xunit.Assert;

public class OobletsItemTests : G2Test
{
	[Fact]
	public void RenderUIMesh_InTextureElseMaterialElseSwatch()
	{
		lib.graphicsLibrary.biggerSwatch = Blank<Material>("swatch");
		var turnip = Item("turnip");
		turnip.mesh = Blank<Mesh>("turnip");
		var view = new GameObject("icon").AddComponent<RenderUIMesh>();
		turnip.RenderUIMesh(view);
		Transform shown = view.GetRendereredMesh().transform;
		var look = shown.GetComponent<MeshRenderer>();
		Equal(Vector3.one * 3f, shown.localScale);
		Same(lib.graphicsLibrary.biggerSwatch, look.sharedMaterial);
		turnip.replacementMaterial = Blank<Material>("own");
		turnip.RenderUIMesh(view);
		Same(turnip.replacementMaterial, look.sharedMaterial);
		turnip.replacementTexture = Blank<Texture2D>("painted");
		turnip.RenderUIMesh(view);
		Same(turnip.replacementTexture, look.sharedMaterial.mainTexture);
	}
}
