/*
 * Fills the stores, tokens, wishies and photo counter and looks at the photo wall once. It then
 * saves and loads, reads the InventoryManager again and checks each value.
 */
using UnityEngine;
using Xunit;

/// <summary>What a save keeps of the InventoryManager besides the pockets: the furniture and decor stores, the club
/// tokens, the wishies and the photos with their wall.</summary>
public class SaveInventoryTests : GameTest
{
    [Fact]
    public void ASave_KeepsTheStores_Tokens_Wishies_AndThePhotoWall()
    {
        InPlay();
        // A main camera with a CameraLerp is made before the photo wall is used.
        new GameObject("Main Camera", typeof(Camera), typeof(CameraLerp)) { tag = "MainCamera" };
        InventoryManager inv = InventoryManager.I();
        // The rug and the wallpaper are expected to land in the furniture and decor stores, and
        // the 3 Wishies in sparklePoints.
        InventoryManager.PlayerInv().Add(Item("RoundRug"));
        InventoryManager.PlayerInv().Add(Item("StripedWallpaper"));
        InventoryManager.PlayerInv().Add(Item("Wishies"), 3);
        inv.clubhouseTokenInventory.Add(Item("ClubhouseToken3"), 2, false);
        inv.photoGUID = 4;
        Ahead<PhotoWallInteractor>();
        Press("Context1");
        Frames(10, 0.05f);
        Press("Cancel");
        SavedAndLoadedBack();

        // InventoryManager.I() is read again after the load instead of reusing the earlier
        // reference.
        inv = InventoryManager.I();
        Assert.Equal((1, 1, 2, 3, 4), (inv.furnitureInventory.NumberOfThisItem(Item("RoundRug")), inv.decorInventory.NumberOfThisItem(Item("StripedWallpaper")),
            inv.clubhouseTokenInventory.NumberOfThisItem(Item("ClubhouseToken3")), inv.sparklePoints?.amt, inv.photoGUID));
        // The wall must be marked as looked at, and the library must hold 2 photos, one of them
        // the photo in wall slot 8.
        Assert.True(WorldManager.I().photoWallEverLookedAt && inv.photoLibrary.Count == 2 && inv.photoLibrary.Contains(inv.photoWall[8]));
        Assert.Empty(InventoryManager.PhotoLibraryPhoto.GetAll(false));
    }
}
