/*
 * Two save round trips that start from actions in play: buying furniture on the Oobnet, and
 * finding the hidden ooblet of a wildlands challenge. Each sets the state up, acts through keys
 * and panel buttons, calls SavedAndLoadedBack, then checks the HUD hint or the quest and follower
 * state rebuilt from the save.
 */
using UnityEngine;
using Xunit;

/// <summary>What a save keeps of what the player has done in play, reached through the game's own panels.</summary>
public class PlaySavesTests : GameTest
{
    [Fact]
    public void FurnitureBoughtOnTheOobnet_StillShowsItsNewFurnitureHint_AfterALoad()
    {
        InPlay();
        Playing();
        // 5000 gummies covers the first furniture item, so the buy goes through and sets
        // newFurnitureAlert.
        InventoryManager.I().money = 5000;
        OnTheOobnets(EventChain_Oobnet.EventState.sawOobnet, "furniture");
        Click(UI_OobnetFurniture.instance.list.uiList.items[0].transform.Find("btn").gameObject);
        Click("UIManager/UI/UI_Oobnet_Purchase/buy");
        Assert.True(InventoryManager.I().newFurnitureAlert);
        // Two Cancel presses, each followed by frames, back out of the Oobnet panels before the
        // save.
        Press("Cancel");
        Frames(20, 0.05f);
        Press("Cancel");
        Frames(20, 0.05f);
        SavedAndLoadedBack();
        Assert.True(GameObject.Find("UIManager/UI/UI_TooltipHUD/hints/newFurniture").activeInHierarchy);
    }

    [Fact]
    public void TheHidingOoblet_FoundForTheWildlands_StillFollowsAfterALoad_AndTheChallengeIsReady()
    {
        InPlay();
        string spot = "badgetownWell";
        QuestManager.I().wildlandsC = new WildlandsChallenge { wildlandsChallengeType = WildlandsChallenge.WildlandsChallengeType.findOoblet, ooblet = OobletSpecies.bee, findOobSpawnSpot = spot, endsOnDay = 3 };
        OobletManager.I().hidingWildlandsOoblet = OobletLibrary.Get().GetOobletType(OobletSpecies.bee).Clone();
        Playing();
        // The LocateOoblet ahead is made a wildlands spot with the same id as the challenge's
        // findOobSpawnSpot, so finding the bee there counts for the challenge.
        Ahead<LocateOoblet>(l => (l.wildlandsSpawnSpot, l.spotId, l.cameraHook, l.playerDialogue) = (true, spot, l.transform, "Found you!"));
        Press("Context1");
        Frames(40, 0.05f);
        Press("Select");
        SavedAndLoadedBack();
        Assert.True(QuestManager.I().wildlandsC.ReadyToBeDone());
        Assert.NotNull(OobletManager.I().guestOoblets[0].GetComponent<FollowBaby>());
    }
}
