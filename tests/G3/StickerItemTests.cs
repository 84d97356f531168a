using UnityEngine;
using Xunit;

public class StickerItemTests : G3Test
{
	[Fact]
	public void DrawnSmallerWithItsTexture()
	{
		lib.graphicsLibrary.biggerSwatch = Blank<Material>("swatch");
		var sticker = New<StickerItem>();
		(sticker.mesh, sticker.replacementTexture) = (Blank<Mesh>("sticker"), Blank<Texture2D>("art"));
		var ui = new GameObject("ui").AddComponent<RenderUIMesh>();

		sticker.RenderUIMesh(ui);

		Assert.Equal(1.2f, ui.sizeMultiplier, 3);
		Assert.Same(sticker.mesh, ui.GetComponentInChildren<MeshFilter>().sharedMesh);
		Assert.Same(sticker.replacementTexture, ui.GetComponentInChildren<MeshRenderer>().sharedMaterial.mainTexture);
	}
}
