/*
 * Tests the photo wall with two saved photos, only the first hung. Photo() saves a photo and
 * returns the newest library entry. The wall has 12 slots, and the hung photo shows the 2-wide
 * texture first and the 4-wide one two frames later. The test then covers picking filled and empty
 * slots, the context menu, and Cancel.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Xunit.Assert;

public class UI_PhotoWallTests : CleanLogTest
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
		var wall = Open<UI_PhotoWall>();
		wall.Init();
		bool Filled(int i) => On(Row(wall.lbh, i), "notEmpty") && !On(Row(wall.lbh, i), "empty");
		True(wall.lbh.uiList.items.Length == 12 && Filled(0) && !Filled(5));
		var photo = Row(wall.lbh, 0).GetComponentInChildren<RawImage>();
		Equal(2, photo.texture.width);
		Frames(2);
		Equal(4, photo.texture.width);
		// Picking a filled slot opens the photo view.
		Pick(wall.lbh, 0);
		True(IsOpen<UI_ShowPhoto>());
		UI_ShowPhoto.instance.BeginInstantClose();
		// Picking an empty slot opens the library, and choosing p2 hangs it in slot 3.
		Pick(wall.lbh, 3);
		Pick(UI_PhotoLibrary.instance.lbh, 0);
		True(UI_PhotoLibrary.instance.closing && Filled(3) && InventoryManager.I().photoWall[3] == p2);
		// With every photo hung, another empty slot gives an error.
		Pick(wall.lbh, 4);
		Equal("You have no photos left to add!", Error());
		void MenuOn(int i)
		{
			EventSystem.current.SetSelectedGameObject(Row(wall.lbh, i).GetComponentInChildren<Button>().gameObject);
			Press("MenuAction");
		}
		Frames(8);
		// MenuAction on an empty slot opens no menu; on a filled one it offers four entries.
		MenuOn(1);
		False(IsOpen<UI_ContextMenu>());
		MenuOn(0);
		Equal(new[] { "Remove", "Swap", "Download to desktop", "cancel" }, UI_ContextMenu.instance.lbh.uiList.GetComponentsInItems<TMPro.TMP_Text>().ConvertAll(t => t.text));
		// Remove empties slot 0, and Cancel then closes the wall.
		Pick(UI_ContextMenu.instance.lbh, 0);
		False(Filled(0));
		True(CancelCloses(wall));
	}
}
