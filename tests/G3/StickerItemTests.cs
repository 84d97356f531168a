using UnityEngine;
using Xunit;

public class StickerItemTests : G3Test
{
	[Fact]
	public void DrawnSmallerWithItsTexture()
	{
		var sticker = Resources.Load<StickerItem>("Items/sticker");
		var ui = new GameObject("ui").AddComponent<RenderUIMesh>();

		sticker.RenderUIMesh(ui);

		Assert.Equal(1.2f, ui.sizeMultiplier, 3);
		Assert.Same(sticker.mesh, ui.GetComponentInChildren<MeshFilter>().sharedMesh);
		Assert.Same(sticker.replacementTexture, ui.GetComponentInChildren<MeshRenderer>().sharedMaterial.mainTexture);
	}
}
