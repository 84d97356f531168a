/*
 * Using the photo wall the first time fills its twelve slots, hangs the baked photos in slots 3
 * and 8 and adds them to the library. Reopening it after slot 3 is cleared must not hang them
 * again.
 */
using UnityEngine;
using Xunit;
using static Xunit.Assert;

public class PhotoWallInteractorTests : SpawnedPlayerTest
{
	[Fact]
	public void Btn0OpensTheWall_BakedPhotosHungOnce()
	{
		var wall = new GameObject("wall").AddComponent<PhotoWallInteractor>();
		var im = IM;
		Use(wall, 0);
		Equal(12, im.photoWall.Count);
		True(im.photoWall[3].baked && im.photoWall[3].photoUUID == UnlockLibrary.Get().bakedPhotos[0].uuid);
		Equal(new[] { im.photoWall[3], im.photoWall[8] }, im.photoLibrary);
		GameObject[] slots = UI_PhotoWall.instance.lbh.uiList.items;
		True(slots[8].transform.Find("notEmpty").gameObject.activeSelf);
		False(slots[0].transform.Find("notEmpty").gameObject.activeSelf);
		// Each filled slot is moved onto its matching position marker.
		Equal(UI_PhotoWall.instance.photoPositions.GetChild(8).position, slots[8].transform.position);
		im.photoWall[3] = null;
		UI_PhotoWall.instance.BeginInstantClose();
		Use(wall, 0);
		Null(im.photoWall[3]);
	}
}
