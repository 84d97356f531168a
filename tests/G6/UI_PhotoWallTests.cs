using UnityEngine;
using UnityEngine.EventSystems;
using static Xunit.Assert;

public class UI_PhotoWallTests : G6Legacy
{
	[Xunit.Fact]
	public void HangsTwelve_SubmitShowsOrPlaces_RightClickMenu()
	{
		InventoryManager.PhotoLibraryPhoto Photo(string id)
		{
			InventoryManager.I().SavePhoto(new Texture2D(4, 4, 0, false), null, new Texture2D(2, 2, 0, false), id);
			return InventoryManager.I().photoLibrary[^1];
		}
		var p1 = Photo("p1");
		var p2 = Photo("p2");
		InventoryManager.I().photoWall = new System.Collections.Generic.List<InventoryManager.PhotoLibraryPhoto> { p1 };
		View<UI_ShowPhoto>("photo keepButton downloadButton");
		View<UI_PhotoLibrary>("lbh{btn/photo:W btn:G}");
		View<UI_ContextMenu>("titleText=n lbh{b:I,J b/t:T}");
		View<UI_PhotoWall>("lbh{empty notEmpty/btn/photo:W} photoPositions=s", p =>
		{
			for (int i = 0; i < 12; i++) Add(p.photoPositions, "s" + i, typeof(Transform)).transform.localPosition = new Vector3(i * 10, 0, 0);
		});
		var wall = Open<UI_PhotoWall>();
		wall.Init();
		bool Filled(int i) => On(Row(wall.lbh, i), "notEmpty") && !On(Row(wall.lbh, i), "empty");
		True(wall.lbh.uiList.items.Length == 12 && Filled(0) && !Filled(5));
		var photo = Row(wall.lbh, 0).GetComponentInChildren<UnityEngine.UI.RawImage>();
		Equal(2, photo.texture.width);
		Frames(2);
		Equal(4, photo.texture.width);
		Pick(wall.lbh, 0);
		True(IsOpen<UI_ShowPhoto>());
		UI_ShowPhoto.instance.BeginInstantClose();
		Pick(wall.lbh, 3);
		Pick(UI_PhotoLibrary.instance.lbh, 0);
		True(UI_PhotoLibrary.instance.closing && Filled(3) && InventoryManager.I().photoWall[3] == p2);
		Pick(wall.lbh, 4);
		Equal("You have no photos left to add!", Error());
		void RightClick(int i) => ExecuteEvents.Execute(Row(wall.lbh, i).gameObject, new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Right }, ExecuteEvents.pointerClickHandler);
		Frames(8);
		RightClick(1);
		False(IsOpen<UI_ContextMenu>());
		RightClick(0);
		Equal(new[] { "Remove", "Swap", "Download to desktop", "cancel" }, UI_ContextMenu.instance.lbh.uiList.GetComponentsInItems<TMPro.TMP_Text>().ConvertAll(t => t.text));
		Pick(UI_ContextMenu.instance.lbh, 0);
		False(Filled(0));
		True(CancelCloses(wall));
	}
}
