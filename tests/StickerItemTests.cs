/*
 * Takes the wildlands reward at index 6 and shows it on the junk-get panel. The sticker must be
 * drawn at 1.2 size with its own mesh, and its replacement texture must be the material's main
 * texture.
 */
using UnityEngine;
using Xunit;

public class StickerItemTests : UIReadyTest
{
	[Fact]
	public void GivenAsTheWildlandsLevelSixReward_DrawnSmallerWithItsTexture()
	{
		Reward reward = WildlandsSystemLibrary.Get().rewards[6];
		var sticker = Assert.IsType<StickerItem>(reward.item);
		UIManager.I().GetPanel<UI_JunkGet_Simple>().Go(new[] { reward });
		RenderUIMesh ui = UI_JunkGet_Simple.instance.rewardMesh;

		Assert.Equal(1.2f, ui.sizeMultiplier, 3);
		Assert.Same(sticker.mesh, ui.GetComponentInChildren<MeshFilter>().sharedMesh);
		Assert.Same(sticker.replacementTexture, ui.GetComponentInChildren<MeshRenderer>().sharedMaterial.mainTexture);
	}
}
