using UnityEngine;
using Xunit;
using Cat = DecorativeItem.DecorativeCategory;
using Decor = PlayerBuildingDecor.DecorType;

public class DecorativeItemTests : G0Test
{
	static DecorativeItem Item(Decor type)
	{
		var d = New<DecorativeItem>();
		d.decorData = New<PlayerBuildingDecor>();
		(d.decorData.type, d.decorData.textureOffset, d.decorData.color, d.mesh) = (type, new Vector2(0.2f, 0.4f), Color.red, Blank<Mesh>("m"));
		return d;
	}

	[Fact]
	public void SurfaceSlots_Categories_Preview()
	{
		var mr = HelperMonkey.MakeMesh(Blank<Mesh>("house")).GetComponent<MeshRenderer>();
		DecorativeItem paint = Item(Decor.outerWalls), floor = Item(Decor.flooring);
		paint.SpecialMeshRender(mr.gameObject);
		Assert.Equal((new Vector2(0.4f, 0.8f), data.graphicsLibrary.biggerSwatch), (mr.materials[0].mainTextureOffset, mr.materials[1]));
		floor.SpecialMeshRender(mr.gameObject);
		Assert.Equal((data.graphicsLibrary.biggerSwatch, new Vector2(0.2f, 0.4f)), (mr.materials[0], mr.materials[1].mainTextureOffset));
		Assert.Equal((true, true, true, false), (paint.IsGivenCategory(Cat.Paint), floor.IsGivenCategory(Cat.Flooring), Item(Decor.innerWalls).IsGivenCategory(Cat.Wallpaper), paint.IsWallpaper()));
		var ui = new GameObject("ui", typeof(RectTransform)).AddComponent<RenderUIMesh>();
		Item(Decor.innerWalls).RenderUIMesh(ui);
		Material m = ui.GetRendereredMesh().GetComponent<MeshRenderer>().materials[1];
		Assert.Equal((new Vector2(0.15f, 0.3f), Color.red), (m.mainTextureOffset, m.color));
	}
}
