using UnityEngine;
using Xunit;

public class StickerItemTests : G3Test
{
	[Fact]
	public void GivenAsAReward_DrawnSmallerWithItsTexture()
	{
		var sticker = Resources.Load<StickerItem>("Items/sticker");
		UIManager.I().GetPanel<UI_JunkGet_Simple>().Go(new[] { new Reward { rewardType = Reward.RewardType.item, item = sticker, quantity = 1 } });
		RenderUIMesh ui = UI_JunkGet_Simple.instance.rewardMesh;

		Assert.Equal(1.2f, ui.sizeMultiplier, 3);
		Assert.Same(sticker.mesh, ui.GetComponentInChildren<MeshFilter>().sharedMesh);
		Assert.Same(sticker.replacementTexture, ui.GetComponentInChildren<MeshRenderer>().sharedMaterial.mainTexture);
	}
}
