/*
 * Checks how decorative items fill a house mesh's material slots, which category each item
 * reports, and that a wallpaper given as a reward draws its pattern on the reward panel.
 */
using UnityEngine;
using Xunit;
using Cat = DecorativeItem.DecorativeCategory;

public class DecorativeItemTests : ScenePathTest
{
	[Fact]
	public void SurfaceSlots_Categories_Preview()
	{
		DecorativeItem paint = Item<DecorativeItem>("BlueHousePaint"), floor = Item<DecorativeItem>("PlankFlooring"), walls = Item<DecorativeItem>("StripedWallpaper");
		var mr = HelperMonkey.MakeMesh(Blank<Mesh>("house")).GetComponent<MeshRenderer>();
		// Paint sets slot 0's texture offset and puts the swatch in slot 1; flooring, applied next
		// to the same renderer, does the opposite.
		paint.SpecialMeshRender(mr.gameObject);
		Assert.Equal((new Vector2(0.4f, 0.8f), GraphicsLibrary.Get().biggerSwatch), (mr.materials[0].mainTextureOffset, mr.materials[1]));
		floor.SpecialMeshRender(mr.gameObject);
		Assert.Equal((GraphicsLibrary.Get().biggerSwatch, new Vector2(0.6f, 0.1f)), (mr.materials[0], mr.materials[1].mainTextureOffset));
		Assert.Equal((true, true, true, false), (paint.IsGivenCategory(Cat.Paint), floor.IsGivenCategory(Cat.Flooring), walls.IsGivenCategory(Cat.Wallpaper), paint.IsWallpaper()));
		// Given as a reward, the wallpaper shows its pattern on the reward panel.
		var junk = UIManager.I().GetPanel<UI_JunkGet_Simple>();
		junk.Go(new[] { new Reward { rewardType = Reward.RewardType.item, item = walls, quantity = 1 } });
		RenderUIMesh ui = junk.rewardMesh;
		// Slot 1 of the rendered reward mesh carries the wallpaper's offset and tint.
		Material m = ui.GetRendereredMesh().GetComponent<MeshRenderer>().materials[1];
		Assert.Equal((new Vector2(0.15f, 0.3f), Color.red), (m.mainTextureOffset, m.color));
	}
}
