using UnityEngine;
using Xunit;
using static Xunit.Assert;

public class PhotoWallInteractorTests : G2OldTest
{
	[Fact]
	public void Btn0OpensTheWall_BakedPhotosHungOnce()
	{
		lib.unlockLibrary.bakedPhotos = new[] { new UnlockLibrary.BakedPhotoBoothPhoto { slot = 3, uuid = "a" }, new UnlockLibrary.BakedPhotoBoothPhoto() };
		var view = View<UI_PhotoWall>();
		view.lbh = List(view.transform, "empty");
		Kid<UnityEngine.UI.RawImage>(view.lbh.uiList.sourceItem.transform, "notEmpty/btn/photo");
		view.photoPositions = Kid(view.transform, "spots");
		for (int i = 0; i < 12; i++) Kid(view.photoPositions, "s" + i);
		var wall = new GameObject("wall").AddComponent<PhotoWallInteractor>();
		var im = IM;
		Use(wall, 0);
		Equal(12, im.photoWall.Count);
		True(im.photoWall[3].baked && im.photoWall[3].photoUUID == "a");
		Equal(new[] { im.photoWall[3] }, im.photoLibrary);
		im.photoWall[3] = null;
		Use(wall, 0);
		Null(im.photoWall[3]);
	}
}
