/*
 * Opens the photo wall panel on interaction. The first time the wall is ever looked at, it is
 * seeded with the baked photos, and a flag in WorldManager keeps that seeding to once.
 */
using System.Collections.Generic;

public class PhotoWallInteractor : UnityEngine.MonoBehaviour, IInteractable, IStandHelper
{
    public bool CanBeInteractedWith()
    {
        return true;
    }

    public void DetermineAction(PlayerInteraction i)
    {
        if (i.btnPress == 0)
            i.completeAction += Look;
    }

    void Look(PlayerInteraction i)
    {
        if (!ManagerSingleton<WorldManager>.I().photoWallEverLookedAt)
        {
            AddBakedPhotosToPhotoWall();
            ManagerSingleton<WorldManager>.I().photoWallEverLookedAt = true;
        }

        ManagerSingleton<UIManager>.I().GetPanel<UI_PhotoWall>().Init();
        
    }

    void AddBakedPhotosToPhotoWall()
    {
        if (ManagerSingleton<InventoryManager>.I().photoWall == null)
            ManagerSingleton<InventoryManager>.I().photoWall = new List<InventoryManager.PhotoLibraryPhoto>();

        if (ManagerSingleton<InventoryManager>.I().photoLibrary == null)
            ManagerSingleton<InventoryManager>.I().photoLibrary = new List<InventoryManager.PhotoLibraryPhoto>();

        // There are twelve slots. Each baked photo's slot must be -1 or 0 to 11, and unfilled
        // slots stay null in the list.
        InventoryManager.PhotoLibraryPhoto[] photoWallArray = new InventoryManager.PhotoLibraryPhoto[12];

        for (int i = 0; i < UnlockLibrary.Get().bakedPhotos.Length; i++)
        {
            UnlockLibrary.BakedPhotoBoothPhoto bakedPhoto = UnlockLibrary.Get().bakedPhotos[i];
            // Photos with slot -1 are skipped and go into neither the wall nor the library.
            if (bakedPhoto.slot == -1) continue;

            InventoryManager.PhotoLibraryPhoto pho = new InventoryManager.PhotoLibraryPhoto();
            pho.photoUUID = bakedPhoto.uuid;
            pho.baked = true;
            // If two photos share a slot, the later one stays on the wall, though both go into the
            // library.
            photoWallArray[bakedPhoto.slot] = pho;
            ManagerSingleton<InventoryManager>.I().photoLibrary.Add(pho);
        }

        // This replaces any photos already on the wall rather than adding to them.
        ManagerSingleton<InventoryManager>.I().photoWall = HelperMonkey.ArrayToList(photoWallArray);
    }

    public string[] FetchHeaders()
    {
        return new string[] { };
    }

    public NumberLibrary.MinMax GetStandDistance() => new NumberLibrary.MinMax(1, 2);
    public PlayerInteraction.StandRequirement GetStandRequirement() => PlayerInteraction.StandRequirement.none;
}
